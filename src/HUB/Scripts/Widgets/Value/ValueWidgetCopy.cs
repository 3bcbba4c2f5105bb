/*
 * Mirrors another ValueWidget: each number that widget sets through SetValue(float) is set here
 * too, with this widget's own formatting.
 */
using Game;
using TMPro;
using UnityEngine;

namespace HUB.Scripts.Widgets.Value
{
    public class ValueWidgetCopy : ValueWidget
    {
        [SerializeField] private ValueWidget valueWidget;

        private void Awake()
        {
            valueWidget.OnNumericValueChanged += SetValue;
        }
        
        private void OnDestroy()
        {
            valueWidget.OnNumericValueChanged -= SetValue;
        }
    }
    
}
