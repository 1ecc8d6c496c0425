/*
 * An enemy with unchanged BaseEnemyScript behaviour; it overrides nothing.
 */
using UnityEngine;

public class EnemyClam : BaseEnemyScript
{

}
