using UnityEngine;

/// <summary>
/// A part of an enemy that passes its damage on to resend (see Weapon.getEnemy).
/// </summary>
public class Resend : MonoBehaviour {

	public Enemy resend;
}
