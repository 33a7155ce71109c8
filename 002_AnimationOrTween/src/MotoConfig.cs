/*
 * Per-bike tuning values that Motorcycle_Controller copies. Fields ending in LvInc are added once
 * per upgrade level above 1, so level 3 speed is 60 + 2 × 0.3 = 60.6.
 */
using UnityEngine;

public class MotoConfig : MonoBehaviour {

    public float speed = 60;

    public float speedLvInc = 0.3f;
    public float groundedWeightFactor = 20;
    public float inAirRotationSpeed = 10;
    public float wheelieStrength = 15;
    public float forceFactor = 1.0f;
    public float forceFactorLvInc = 0.02f;
    public float jumpOffset;
    public float jumpOffsetLvInc = 0.01f;
    public int jumpRestriction = 1;
    public int price = 1000;

    public float tiltOffset = 0.4f;

    public int[] upgradePriceInc;
}
