/*
 * Two-value enum naming a thumbnail or full-size photo capture mode.
 */
using UnityEngine;

public enum AN_CameraCaptureType {
	Thumbnail,
	FullSizePhoto
}
