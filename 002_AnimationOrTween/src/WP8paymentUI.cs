using UnityEngine;

/// <summary>
/// Holds references to a single-item and a multi-item payment UI object.
/// </summary>
public class WP8paymentUI : MonoBehaviour {
    public GameObject singlePaymentUI;
    public GameObject multiPaymentUI;
}
