/*
 * Component holding a serializable row and column pair in pos, and its Start method is empty.
 */
using UnityEngine;

[System.Serializable]
public class ObjectMatrix
{
		public int row;
		public int column;
}

public class WordPostion : MonoBehaviour
{

		public ObjectMatrix pos;

		void Start ()
		{
		}
}
