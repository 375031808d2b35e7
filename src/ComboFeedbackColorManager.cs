/*
 * Colors this Image by the combo's current stage each time ComboController raises
 * OnComboBarStageChange. Stages beyond the color array keep the last color set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboFeedbackColorManager : MonoBehaviour
{
    public ComboController combo;
    public Color[] levelColors;

    void Start()
    {
        ComboController.OnComboBarStageChange += SetColor;
    }

    void OnDestroy()
    {
        // Unsubscribes so the static event doesn't keep calling this destroyed component.
        ComboController.OnComboBarStageChange -= SetColor;
    }

    void SetColor()
    {
        if (combo.comboLevelStage < levelColors.Length)
        {
            GetComponent<Image>().color = levelColors[combo.comboLevelStage];
        }
    }
}
