using System.Collections.Generic;

/// <summary>
/// A name (country or city) with its score.
/// </summary>
public class NameWithScore {
     private readonly string m_strName;
     private int m_nScore;

     public NameWithScore(string strName, int nScore) {
          m_strName = strName;
          m_nScore = nScore;
     }

     public string Name {
          get { return m_strName; }
     }

     public int Score {
          get { return m_nScore; }
          set { m_nScore = value; }
     }
}

/// <summary>
/// Scores by name, one entry per name, kept in NameWithScoreComparer order (highest score first).
/// </summary>
public class NamesWithScores {
     private readonly List<NameWithScore> m_all = new List<NameWithScore>();

     public NamesWithScores() {
     }

     public NamesWithScores(string[] astrNames, int[] anScores) {
          SetScores(astrNames, anScores);
     }

     public int Count {
          get { return m_all.Count; }
     }

     public List<NameWithScore> All {
          get { return m_all; }
     }

     public string[] GetNames() {
          string[] astrNames = new string[m_all.Count];
          for (int nIndex = 0; nIndex < m_all.Count; nIndex++) {
               astrNames[nIndex] = m_all[nIndex].Name;
          }
          return astrNames;
     }

     public int[] GetScores() {
          int[] anScores = new int[m_all.Count];
          for (int nIndex = 0; nIndex < m_all.Count; nIndex++) {
               anScores[nIndex] = m_all[nIndex].Score;
          }
          return anScores;
     }

     /// <summary>
     /// Sets the score of each listed name (adding names not yet known); other names keep theirs.
     /// </summary>
     public void SetScores(string[] astrNames, int[] anScores) {
          for (int nIndex = 0; nIndex < astrNames.Length && nIndex < anScores.Length; nIndex++) {
               if (!string.IsNullOrEmpty(astrNames[nIndex])) {
                    GetOrCreate(astrNames[nIndex]).Score = anScores[nIndex];
               }
          }
          m_all.Sort(NameWithScoreComparer.Default);
     }

     /// <summary>
     /// Adds to the name's score, starting from 0 for a new name. An empty name is not added.
     /// </summary>
     public bool AddScore(string strName, int nScore) {
          if (string.IsNullOrEmpty(strName)) {
               return false;
          }
          GetOrCreate(strName).Score += nScore;
          m_all.Sort(NameWithScoreComparer.Default);
          return true;
     }

     /// <summary>
     /// 0 for an unknown name.
     /// </summary>
     public int GetScore(string strName) {
          NameWithScore entry = Find(strName);
          return entry == null ? 0 : entry.Score;
     }

     private NameWithScore Find(string strName) {
          foreach (NameWithScore entry in m_all) {
               if (entry.Name == strName) {
                    return entry;
               }
          }
          return null;
     }

     private NameWithScore GetOrCreate(string strName) {
          NameWithScore entry = Find(strName);
          if (entry == null) {
               entry = new NameWithScore(strName, 0);
               m_all.Add(entry);
          }
          return entry;
     }
}
