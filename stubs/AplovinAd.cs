// Stand-in for the game's second ad wrapper AplovinAd: it only holds the level's player, which the level
// hides while the revive panel is up.
using UnityEngine;

public class AplovinAd : MonoBehaviour
{
    public static AplovinAd instance;
    public GameObject fpsMainPlayer;

    void Awake() { instance = this; }
}
