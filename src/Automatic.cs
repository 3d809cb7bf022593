/*
 * Declares a ranged weapon type that adds nothing to RangedWeapon.
 */
using UnityEngine;

public class Automatic : RangedWeapon
{ }
