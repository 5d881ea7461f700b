/*
 * Serializable value type pairing a sprite and text label with an integer amount.
 */
using UnityEngine;

namespace EasyUI.PickerWheelUI
{
    [System.Serializable]
    public struct WheelPiece
    {
        public Sprite Icon;
        public string Label;
        public int Amount;
    }
}
