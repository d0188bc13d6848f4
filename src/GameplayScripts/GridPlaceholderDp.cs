/*
 * Holds a grid cell's world position together with its row and column index, editable in the
 * Inspector through serialized fields and readable or settable at runtime through properties.
 */
using System;
using UnityEngine;

namespace GameplayScripts
{
    [Serializable]
    public class GridPlaceholderDp : MonoBehaviour
    {
        [SerializeField] private Vector3 _position;
        [SerializeField] private int _positionInRow;
        [SerializeField] private int _positionInColumn;

        public Vector3 Position
        {
            get => _position;
            set => _position = value;
        }

        public int PositionInRow
        {
            get => _positionInRow;
            set => _positionInRow = value;
        }

        public int PositionInColumn
        {
            get => _positionInColumn;
            set => _positionInColumn = value;
        }
    }
}
