/*
 * Empty base component that StreetGroupRuleByDistance derives from; it adds no behaviour.
 */
using UnityEngine;

public class StreetGroupRule : MonoBehaviour {

}
