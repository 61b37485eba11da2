/*
 * Keeps the count of rebuilt buildings and shows it padded to three digits.
 */
using TMPro;
using UnityEngine;

public class NumberOfBuildingsSavedText : MonoBehaviour
{
    public TextMeshProUGUI text;

    public int numberSaved;

    void Start()
    {
        Singleton.Instance.numberOfBuildingsSavedText = this;

        numberSaved = 0;
    }

    public void UpdateCount(int number)
    {
        numberSaved += number;
        // Example: 7 shows as 007, while 1234 keeps all four digits.
        text.text = numberSaved.ToString("000");
    }
}
