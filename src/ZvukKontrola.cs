/*
 * Forwards PlaySound to the shared DontDestroyIt.ddol instance.
 */
using UnityEngine;

public class ZvukKontrola : MonoBehaviour
{
    public void PlaySound()
    {
        DontDestroyIt.ddol.PlaySound();
    }
}
