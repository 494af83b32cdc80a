/*
 * Component the tests put on a fruit object, so that its swapType can be compared with a tutorial
 * step's fruit type.
 */
using UnityEngine;

public class FSocket : MonoBehaviour
{
	public FruitType swapType;
}
