using System;
using System.Collections.Generic;
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// The game's helpers over win lines, arrays and scene objects.
    /// </summary>
    static class Utility {
        /// <summary>
        /// The symbol of the line that wins most (the first one not wild along it); -1 without lines.
        /// </summary>
        public static int GetMaxLineWinSymbol(List<CMD_LineInfo> lines, int[] face) {
            if (lines.Count == 0) {
                return -1;
            }
            int[] cells = Define.LINE_DEF[lines[GetMaxLineWinIndex(lines)].m_lineNo - 1];
            foreach (int cell in cells) {
                if (face[cell] != (int)Define.REEL_ID.WILD) {
                    return face[cell];
                }
            }
            return (int)Define.REEL_ID.WILD;
        }

        /// <summary>
        /// The index of the line that wins most, the first of equals.
        /// </summary>
        public static int GetMaxLineWinIndex(List<CMD_LineInfo> lines) {
            int best = 0;
            for (int i = 1; i < lines.Count; i++) {
                if (lines[i].m_lineWin > lines[best].m_lineWin) {
                    best = i;
                }
            }
            return best;
        }

        public static T[] ConvertArrayType<T>(Array src) {
            T[] dst = new T[src.Length];
            for (int i = 0; i < dst.Length; i++) {
                dst[i] = (T)Convert.ChangeType(src.GetValue(i), typeof(T));
            }
            return dst;
        }

        /// <summary>
        /// The children of the object whose names start with the prefix.
        /// </summary>
        public static GameObject[] FindChildsStartWithName(GameObject parent, string prefix) {
            List<GameObject> found = new List<GameObject>();
            foreach (Transform child in parent.transform) {
                if (child.name.StartsWith(prefix)) {
                    found.Add(child.gameObject);
                }
            }
            return found.ToArray();
        }

        public static int SortGameObjectByXThenY(GameObject a, GameObject b) {
            Vector3 pa = a.transform.localPosition;
            Vector3 pb = b.transform.localPosition;
            return pa.x != pb.x ? pa.x.CompareTo(pb.x) : pa.y.CompareTo(pb.y);
        }
    }
}
