// Stand-in for the Blur camera image effect. Plain: nothing is drawn; it is turned on and off.
using UnityEngine;

public class Blur : MonoBehaviour
{
}
