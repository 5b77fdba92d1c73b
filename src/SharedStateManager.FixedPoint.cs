using System;


public partial class SharedStateManager
{
    /// <summary>
    /// Saved as the raw fixed-point value, so a load gives back exactly the number that was saved.
    /// </summary>
    protected void ProcessFixedPointVariable(ref FixedPoint rfValue, string strTag, FixedPoint fDefaultValue, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        rfValue = FixedPoint.FromRaw(int.Parse(Global.Helper.ConvertHexToString(m_dictSaveData[strTag])));
                    }
                    else
                    {
                        rfValue = fDefaultValue;
                    }
                }
                catch (Exception)
                {
                    rfValue = fDefaultValue;
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(rfValue.m_nRawValue.ToString());
                break;
        }
    }

    // The obfuscated copy (A.VM) names these Save, SaveLocalPrefs, LoadLocalPrefs and Load; the
    // server communication calls the first and the last C.
    public string Save() { return GetSharedStateDataForSending(); }
    public void SaveLocalPrefs() { SaveSharedState(); }
    public void LoadLocalPrefs() { LoadSharedState(); }
    public void Load(string strSharedStateData) { LoadSharedStateFromServer(strSharedStateData); }
}
