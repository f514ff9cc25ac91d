// Stand-in for the first-person controller asset: the player's health and the weapons' rounds, as plain values.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints;
}

public class WeaponBehavior : MonoBehaviour
{
    public int bulletsLeft;
    public int ammo;
}

public class PlayerWeapons : MonoBehaviour
{
    public WeaponBehavior CurrentWeaponBehaviorComponent;
}
