/*
 * Holds wave settings in parallel lists that are indexed together, and Clear empties all six at
 * once. ToString writes entry, the enemy values run together, and wait for each index, leaving out
 * style, enemyName and enemyTime.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;

[System.Serializable]
public class WaveData {
    public List<sbyte> entry = new List<sbyte>();
    public List<List<sbyte>> enemy = new List<List<sbyte>>();
    public List<sbyte> wait = new List<sbyte>();
    public List<List<sbyte>> style = new List<List<sbyte>>();
    public List<List<string>> enemyName = new List<List<string>>();
    public List<List<int>> enemyTime = new List<List<int>>();

    public void Clear() {
        entry.Clear();
        enemy.Clear();
        wait.Clear();
        style.Clear();
        enemyName.Clear();
        enemyTime.Clear();
    }

    public override string ToString() {
        string str = string.Empty;
        for (int i = 0; i != entry.Count; i++) {
            str += entry[i].ToString() + ";";
            // enemy and wait must be at least as long as entry; entry 2, enemy {1, 3} and wait 5
            // give "2;13;5;".
            foreach (sbyte data in enemy[i]) {
                str += data.ToString();
            }
            str += ";" + wait[i].ToString() + ";";
        }
        return str;
    }
}
