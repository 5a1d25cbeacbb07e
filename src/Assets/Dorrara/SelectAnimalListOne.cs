/*
 * Groups inspector references for one animal list row; it has no behavior.
 */
using UnityEngine;

public class SelectAnimalListOne : MonoBehaviour {
	public BoxShapeUiManager boxUi ; 
	public TextMesh[] stateTexts;
	public SpriteRenderer animalRender;
	public ButtonKind button;
	public SpriteRenderer leaderSpriterenderer;
	public TextMesh leaderText;
}
