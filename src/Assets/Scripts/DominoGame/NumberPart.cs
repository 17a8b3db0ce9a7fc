/*
 * Stores one number and a disabled flag on its GameObject.
 */
using UnityEngine;
public class NumberPart : MonoBehaviour
{
	public int num;

	public bool isDisabled;
}
