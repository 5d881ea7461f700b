/*
 * Picks a random piece as soon as Spin is called, then waits spinDuration seconds of game time in
 * a coroutine and hands that same piece to the callback.
 */
using System.Collections;
using UnityEngine;

namespace EasyUI.PickerWheelUI
{
    public class PickerWheel : MonoBehaviour
    {
        public WheelPiece[] wheelPieces;
        public float spinDuration = 1;

        public void Spin(System.Action<WheelPiece> onSpinEnd)
        {
            StartCoroutine(spin(onSpinEnd));
        }

        IEnumerator spin(System.Action<WheelPiece> onSpinEnd)
        {
            WheelPiece piece = wheelPieces[Random.Range(0, wheelPieces.Length)];
            yield return new WaitForSeconds(spinDuration);
            onSpinEnd(piece);
        }
    }
}
