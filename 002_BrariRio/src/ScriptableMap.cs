/*
 * Serializable map asset made of a texture region and a grid of integer cells. Each grid row is an
 * IntArray, which wraps a serialized int array behind an indexer, so Unity can store the
 * two-dimensional data.
 */
using UnityEngine;

public class ScriptableMap : ScriptableObject {

    [System.Serializable]
    public class IntArray {
        [SerializeField]
        private int[] _values;

        public IntArray(int size) {
            _values = new int[size];
        }

        /// <summary>
        /// The parameterless constructor makes an empty row, so any index throws until values are
        /// set.
        /// </summary>
        public IntArray() {
            _values = new int[0];
        }

        public IntArray(params int[] values) {
            _values = values;
        }

        public int this[int index] {
            get { return _values[index]; }
            set { _values[index] = value; }
        }

        public int Length { get { return _values.Length; } }
    }

    public TextureRegion mapTexture;
    /// <summary>
    /// The default grid is 15 rows of 31 zero cells, indexed as cells[row][column].
    /// </summary>
    public IntArray[] cells =new IntArray[] {
        new IntArray(31), new IntArray(31), new IntArray(31),
        new IntArray(31), new IntArray(31), new IntArray(31),
        new IntArray(31), new IntArray(31), new IntArray(31),
        new IntArray(31), new IntArray(31), new IntArray(31),
        new IntArray(31), new IntArray(31), new IntArray(31),
    };
}
