/*
 * Exposes onclic for UI events; it calls OptionCanvas.Create.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class Option : MonoBehaviour
{
    public void onclic()
    {
        OptionCanvas.Create();
    }

}
