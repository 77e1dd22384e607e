using System;
using CatQuest.Data;
using UnityEngine;

/// <summary>
/// A conversation: speakers in turn, each saying its lines from the left or right of the panel.
/// </summary>
public class Dialog : ScriptableObject
{
    [Serializable]
    public class Speaker
    {
        public enum Side
        {
            Left,
            Right
        }

        public CharacterData character;
        public Side side;
        public Line[] lines;
    }

    /// <summary>
    /// One line: the localisation term, and the text shown when the term has no translation.
    /// </summary>
    [Serializable]
    public class Line
    {
        public string term;
        public string text;
    }

    public Speaker[] speakers;
}
