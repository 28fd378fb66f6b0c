/*
 * Rotates its RectTransform angre degrees about the z axis every frame.
 */
using UnityEngine;

public class efRotation : MonoBehaviour
{
    public int angre;

    private void Update()
    {
        GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 1), angre);
    }
}
