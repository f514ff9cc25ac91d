// WeaponSystemControll: hands the player's weapons to LevelManager and puts the gun chosen in the menu in hand.
using UnityEngine;

public class WeaponSystemControll : MonoBehaviour
{
    public static WeaponSystemControll instance;

    public PlayerWeapons WeaponScript;

    // Same order as the menu's GunsStatus, so Guns[n] is the one saved as "Gun<n>".
    public WeaponBehavior[] Guns;

    void Awake()
    {
        instance = this;

        //the gun saved by the menu's SelectGunButton becomes the current weapon
        WeaponScript.CurrentWeaponBehaviorComponent = Guns[PlayerPrefs.GetInt("SelectedGun")];
    }
}
