/*
 * A StateMachineBehaviour with no members, so it adds nothing to an animator state it is attached
 * to.
 */
using UnityEngine;

public class stopSwinging : StateMachineBehaviour
{
}
