// The program's own VisualPropertyInfo: how Lua describes a model to build: its parts (model on a bone), bone, animation, prefab and load flags.
using System.Collections.Generic;
using System.Text;

public class VisualPropertyInfo
{
    /// <summary>
    /// One model attached to a bone; partName is its key within an info.
    /// </summary>
    public class PartElement
    {
        public string partName;
        public string modelName;
        public string boneName;
    }

    /// <summary>
    /// Shared by all instances and replaced, not edited, by SetSubAnimNameList.
    /// </summary>
    private static List<string> s_subAnimNameList = new List<string>();

    public List<PartElement> partElements = new List<PartElement>();
    public string boneName = string.Empty;
    public string animClipName = string.Empty;
    public string prefabName = string.Empty;
    public bool useAbsolutePath;
    public bool rapidCreate;
    public bool useSubAnimRes;

    // Merges visualInfo into target: its parts replace the target's parts of the same name, its names and flags that are set win.
    public static void MergeVisualInfo(VisualPropertyInfo target, VisualPropertyInfo visualInfo)
    {
        if (target == null || visualInfo == null)
        {
            return;
        }

        foreach (PartElement part in visualInfo.partElements)
        {
            // Parts go through addPartElement, so one with an existing name overwrites it in place
            // and a new name is appended.
            target.addPartElement(part.partName, part.modelName, part.boneName);
        }
        if (!string.IsNullOrEmpty(visualInfo.boneName))
        {
            target.boneName = visualInfo.boneName;
        }
        if (!string.IsNullOrEmpty(visualInfo.animClipName))
        {
            target.animClipName = visualInfo.animClipName;
        }
        if (!string.IsNullOrEmpty(visualInfo.prefabName))
        {
            target.prefabName = visualInfo.prefabName;
        }
        // Flags are OR'd, so a merge can switch one on but never off: target false and visualInfo
        // true gives true; target true and visualInfo false stays true.
        target.useAbsolutePath |= visualInfo.useAbsolutePath;
        target.rapidCreate |= visualInfo.rapidCreate;
        target.useSubAnimRes |= visualInfo.useSubAnimRes;
    }

    public static void SetSubAnimNameList(string[] nameList)
    {
        // Copies the array into a new list; null gives an empty one.
        s_subAnimNameList = new List<string>(nameList ?? new string[0]);
    }

    public static List<string> GetSubAnimNameList()
    {
        // Returns the shared list itself, so a change made by a caller is seen through every
        // instance.
        return s_subAnimNameList;
    }

    public void addPartElement(string _partName, string _modelName, string _boneName)
    {
        // Matches by partName with string equality, a null name matching a null name; the first
        // match is updated and nothing is added.
        for (int i = 0; i < partElements.Count; i++)
        {
            if (partElements[i].partName == _partName)
            {
                partElements[i].modelName = _modelName;
                partElements[i].boneName = _boneName;
                return;
            }
        }
        PartElement part = new PartElement();
        part.partName = _partName;
        part.modelName = _modelName;
        part.boneName = _boneName;
        partElements.Add(part);
    }

    public void setBoneName(string name)
    {
        boneName = name;
    }

    /// <summary>
    /// Sets both names as given, empty or null included, unlike MergeVisualInfo, which skips empty
    /// ones.
    /// </summary>
    public void setBoneAndAnim(string boneName, string animClipName)
    {
        this.boneName = boneName;
        this.animClipName = animClipName;
    }

    public void setPrefabName(string name)
    {
        prefabName = name;
    }

    public void setUseAbsolutePath(bool flag)
    {
        useAbsolutePath = flag;
    }

    public bool getUseAbsolutePath()
    {
        return useAbsolutePath;
    }

    public void setRapidCreate(bool createmode)
    {
        rapidCreate = createmode;
    }

    public bool getRapidCreate()
    {
        return rapidCreate;
    }

    /// <summary>
    /// Only switches the flag on; no setter here clears it, and MergeVisualInfo only ORs it.
    /// </summary>
    public void setUseSubAnimRes()
    {
        useSubAnimRes = true;
    }

    public void PrintPartInfo()
    {
        QLog.Log(GetInfo());
    }

    public string GetInfo()
    {
        StringBuilder sb = new StringBuilder();
        // One header line, then one indented line per part, in the order the parts were first
        // added.
        sb.AppendFormat("prefab:{0} bone:{1} anim:{2} absolutePath:{3} rapidCreate:{4} subAnimRes:{5}", prefabName, boneName, animClipName, useAbsolutePath, rapidCreate, useSubAnimRes);
        foreach (PartElement part in partElements)
        {
            sb.AppendFormat("\n  part:{0} model:{1} bone:{2}", part.partName, part.modelName, part.boneName);
        }
        return sb.ToString();
    }
}
