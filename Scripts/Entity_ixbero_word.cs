/*
 * A ScriptableObject with the same layout as Entity_Sheet1: named sheets, each holding
 * serializable rows of stage number, type, level, names, description and sponsor.
 */
using UnityEngine;
using System.Collections.Generic;


public class Entity_ixbero_word : ScriptableObject {
    public List<Sheet> sheets = new List<Sheet>();
 
    [System.Serializable]
    public class Sheet {
        public string name = string.Empty;
        public List<Param> list = new List<Param>();
    }

    /// <summary>
    /// The numeric columns are stored as double.
    /// </summary>
    [System.Serializable]
    public class Param {
        //ここからStageText
        public double Number;
        public string Type;
        public string Type_jp;
        public double stage_level;
        public string stage_name;
        public string formal_name;
        public string stage_description;
        public string sponsor_name;
    }
}
