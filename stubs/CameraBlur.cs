// A plain stand-in for the camera's blur effect, a renderer's work: it only records that it was
// turned on.
using UnityEngine;

public class CameraBlur : MonoBehaviour
{
    public bool blurOn;

    void TurnBlurOn()
    {
        blurOn = true;
    }
}
