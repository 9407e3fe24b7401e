using UnityEngine;

//本段代码已经不再编写
public class StreetGroupRuleByDistance : StreetGroupRule {
}
