/*
 * Declares an empty class with no fields or methods.
 */
using EasyAssets;
using UnityEngine;

public class MakeConfigIndexs {

}
