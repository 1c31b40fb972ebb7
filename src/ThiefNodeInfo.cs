/*
 * Empty marker component; ThiefGameControl collects the objects that carry it as thief spawn
 * points.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThiefNodeInfo : MonoBehaviour {

}
