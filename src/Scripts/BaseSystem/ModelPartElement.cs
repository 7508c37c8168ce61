/*
 * Describes a model as a root name, an animation name and a list of swappable parts, each naming a
 * resource, a mesh and a material. MergePartElement overlays another description onto this one,
 * and GetTemplateKey turns the description into a string key.
 */
using System;
using System.Collections.Generic;

public class ModelPartElement
{
    //模版名
    public string rootName;
    //动画名
    public string animName;

    //换装部件信息
    public List<PartElement> partElements;

    /// <summary>
    /// pe结构
    /// </summary>
    public class PartElement
    {
        //部位名
        public string partName;
        //资源名
        public string resName;
        //mesh名
        public string meshName;
        //材质名
        public string matName;

        public PartElement(string part, string res, string mesh, string mat) 
        { partName = part;resName = res; meshName = mesh; matName = mat; }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    public ModelPartElement()
    {
        // Starts empty; MergePartElement treats empty names as not set.
        rootName = "";
        animName = "";
        partElements = new List<PartElement>();
    }

    /// <summary>
    /// 添加换装部件
    /// </summary>
    public void addPartElement(string partName, string resName, string meshName, string matName)
    {
        PartElement pe = new PartElement(partName, resName, meshName, matName);
        partElements.Add(pe);
    }

    /// <summary>
    /// Builds "part:res " pairs in list order with a trailing space, e.g. "head:h01 body:b02 ". It
    /// uses the shared buffer, so the string is read back at once.
    /// </summary>
    public string getInfoString()
    {
        CommonConst.StringBuffer.Length = 0;
        for (int i = 0; i < partElements.Count; ++i)
        {
            CommonConst.StringBuffer.AppendFormat("{0}:{1} ", partElements[i].partName, partElements[i].resName);
        }
        return CommonConst.StringBuffer.ToString();
    }

    /// <summary>
    /// Non-empty root and animation names from pe override these. Parts are matched by exact name
    /// and their resource, mesh and material are copied over; parts in pe with no match here are
    /// not added.
    /// </summary>
    public void MergePartElement(ModelPartElement pe)
    {
        if (string.IsNullOrEmpty(pe.rootName) == false)
        {
            rootName = pe.rootName;
        }

        if (string.IsNullOrEmpty(pe.animName) == false)
        {
            animName = pe.animName;
        }

        for (int i = 0; i < pe.partElements.Count; i++)
        {
            for (int j = 0; j < partElements.Count; j++)
            {
                if(pe.partElements[i].partName.Equals(partElements[j].partName, StringComparison.Ordinal))
                {
                    partElements[j].resName = pe.partElements[i].resName;
                    partElements[j].meshName = pe.partElements[i].meshName;
                    partElements[j].matName = pe.partElements[i].matName;
                }
            }
        }
    }

    /// <summary>
    /// Hashes each part's name and resource in list order, then the animation, then the root. Mesh
    /// and material do not affect the key, and reordering parts changes it. The result is
    /// root_hash, e.g. "hero01_12345".
    /// </summary>
    public string GetTemplateKey()
    {
        int hashValue = HashUtil.InitHashValue();
        
        for (int i = 0; i < partElements.Count; i++)
        {
            HashUtil.HashCode(ref hashValue, partElements[i].partName);
            HashUtil.HashCode(ref hashValue, partElements[i].resName);
        }
        HashUtil.HashCode(ref hashValue, animName);
        HashUtil.HashCode(ref hashValue, rootName);

        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("{0}_{1}", rootName, hashValue.ToString());
        return CommonConst.StringBuffer.ToString();
    }
}
