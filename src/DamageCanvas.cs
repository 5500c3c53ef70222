using TMPro;
using UnityEngine;

/// <summary>
/// The damage number shown where an enemy is hit.
/// </summary>
public class DamageCanvas : MonoBehaviour
{
    public void PopulateCanvas(int amount) {
        GetComponentInChildren<TextMeshProUGUI>().text = amount.ToString();
    }
}
