/*
 * Separates music from other sounds as two kinds of audio.
 */
using UnityEngine;

public enum TipoviZvuka
{
    Muzika,
    Zvuk
}
