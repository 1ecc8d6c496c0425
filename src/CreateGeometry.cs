/*
 * An empty BaseClass subclass that adds nothing of its own.
 */
using UnityEngine;

public class CreateGeometry : BaseClass
{

}
