// Stand-in for the Uni2D plug-in's sprite component: only its vertex colour.
using UnityEngine;

public class Uni2DSprite : MonoBehaviour
{
	public Color VertexColor = Color.white;
}
