/*
 * Renders a row of atlas sprites as one mesh of quads, using a shared unlit material with the
 * atlas texture and alpha set per renderer through a MaterialPropertyBlock. Text holds the sprite
 * names joined together and TextLen holds one digit per sprite giving the length of its name;
 * setting Text rebuilds the mesh, while setting TextLen or AtlasName does not, so AtlasName and
 * TextLen must be set before Text. Atlases are loaded from asset bundles once and cached
 * statically by name. GetMeshOffetX and GetMeshOffetY report the width and tallest height of the
 * last built row.
 */
using UnityEngine;
using System.Collections.Generic;
using UILib;
using System.Text;
using LuaInterface;

public class UIMeshText : MonoBehaviour
{
    /// <summary>
    /// Scratch list of sprites for the row being built, shared by all instances and cleared at the
    /// start of each build.
    /// </summary>
    static List<Sprite> spriteList = new List<Sprite>();
    static StringBuilder TexLenBuffer = new StringBuilder(32);
    static StringBuilder TexBuffer = new StringBuilder(128);
    static StringBuilder SpriteNameBuffer = new StringBuilder(16);

    private MeshFilter meshFilter;
    private MeshRenderer meshRenderer;

    private UIAtlasHolder uiAtlasHolder;

    /// <summary>
    /// One material for all instances; per-instance texture and alpha go through the property block
    /// so the shared material is not altered per text.
    /// </summary>
    static Material spriteMaterial = new Material(Singleton<ShaderManager>.GetInstance().FindShader("Unlit/Transparent Colored_Alpha", true));
    static int AlphaId = Shader.PropertyToID("_Alpha");

    private Mesh mesh;
    private BetterListVector3 vertices = new BetterListVector3();
    private BetterListVector2 uvs = new BetterListVector2();
    private BetterList<int> triangles = new BetterList<int>();

    [DoNotToLua]
    public string _atlasName = "";
    [DoNotToLua]
    public string _text = "";
    /// <summary>
    /// One digit per sprite, each giving the character count of that sprite's name inside _text, so
    /// a single name can be at most 9 characters long.
    /// </summary>
    [DoNotToLua]
    public string _textLen = "";

    private float offetX;
    private float maxHeight;
    private string sorting_layername = "UILowest";
    private int sorting_order;

    /// <summary>
    /// Loaded atlases by name, including null for names whose load failed, so a failed name is not
    /// loaded again.
    /// </summary>
    static Dictionary<string, UIAtlasHolder> atlasMap = new Dictionary<string, UIAtlasHolder>();
    
    private MaterialPropertyBlock mRawMatPropertyBlock;

    public string Text
    {
        get
        {
            return _text;
        }
        set
        {
            if (this._text == value)
            {
                return;
            }
            else
            {
                this._text = value;
                // Rebuilds only on change; assigning an equal value keeps the current mesh.
                GenerateFilter();
            }
        }
    }

    public string TextLen
    {
        get
        {
            return _textLen;
        }
        set
        {
            // No rebuild here: new lengths take effect on the next Text change.
            _textLen = value;
        }
    }

    public string AtlasName
    {
        get
        {
            return _atlasName;
        }
        set
        {
            if (_atlasName == value)
                return;

            _atlasName = value;
            // Setting the atlas does not rebuild the mesh either.
            uiAtlasHolder = LoadAtlas(_atlasName);

            if (spriteMaterial && meshRenderer)
            {
                meshRenderer.sharedMaterial = spriteMaterial;
                if (uiAtlasHolder != null && uiAtlasHolder.uiAtlas != null)
                {
                    if (null == mRawMatPropertyBlock)
                    {
                        mRawMatPropertyBlock = new MaterialPropertyBlock();
                    }
                    // Reading the existing block first keeps the _Alpha value set by ChangeAlpha.
                    meshRenderer.GetPropertyBlock(mRawMatPropertyBlock);
                    mRawMatPropertyBlock.SetTexture("_MainTex", uiAtlasHolder.uiAtlas);
                    meshRenderer.SetPropertyBlock(mRawMatPropertyBlock);
                }
            }
        }
    }

    public static UIMeshText Create(GameObject go)
    {
        // With a null parent the object is created at the scene root with a default transform and
        // layer.
        GameObject meshGo = new GameObject();
        meshGo.name = "meshtext";
        if (go != null)
        {
            Transform meshTs = meshGo.transform;
            meshTs.parent = go.transform;
            meshTs.localPosition = Vector3.zero;
            meshTs.localRotation = Quaternion.identity;
            meshTs.localScale = Vector3.one;
            // Matching the parent's layer keeps the text visible to the same cameras as its
            // parent.
            meshGo.layer = go.layer;
        }
        return meshGo.AddComponent<UIMeshText>();
    }

    public void ChangeSorting(string layerName, int layer)
    {
        // Values are also stored so Awake applies them when it creates the renderer.
        this.sorting_order = layer;
        this.sorting_layername = layerName;
        if (this.meshRenderer != null)
        {
            this.meshRenderer.sortingOrder = layer;
            this.meshRenderer.sortingLayerName = layerName;
        }
    }

    void Awake()
    {
        if (meshFilter == null)
        {
            meshFilter = gameObject.AddComponent<MeshFilter>();
        }
        if (meshRenderer == null)
        {
            meshRenderer = gameObject.AddComponent<MeshRenderer>();
            meshRenderer.sortingOrder = this.sorting_order;
            meshRenderer.sortingLayerName = this.sorting_layername;
        }

        // One mesh per instance, cleared and refilled on every rebuild.
        mesh = new Mesh();

        // No atlas is set yet at this point, so this only clears the filter's mesh.
        GenerateFilter();
    }


    [DoNotToLua]
    public void ChangeAlpha(float alpha)
    {
        if (null == mRawMatPropertyBlock)
        {
            mRawMatPropertyBlock = new MaterialPropertyBlock();
        }
        // Read-modify-write keeps the _MainTex set from AtlasName.
        meshRenderer.GetPropertyBlock(mRawMatPropertyBlock);
        mRawMatPropertyBlock.SetFloat(AlphaId, alpha);
        meshRenderer.SetPropertyBlock(mRawMatPropertyBlock);
    }

    private void GenerateFilter()
    {
        // Cleared first so an early return below leaves nothing drawn rather than an outdated
        // mesh.
        meshFilter.mesh = null;

        if (uiAtlasHolder == null)
        {
            return;
        }

        if (Text == "")
        {
            return;
        }

        //单个字符串长度
        int showTextLen = TextLen.Length;

        //顶点数量
        int vertexLen = showTextLen << 2;
        //三角形数量
        int triLen = (showTextLen << 1) * 3;

        // Counts come from TextLen: each sprite needs four vertices and two triangles, so 3
        // sprites give 12 vertices and 18 indices.
        vertices.Clear();
        uvs.Clear();
        triangles.Clear();

        vertices.AllocateMoreWithSize(vertexLen);
        uvs.AllocateMoreWithSize(vertexLen);
        triangles.AllocateMoreWithSize(triLen);

        //生成坐标
        Texture2D texture = uiAtlasHolder.uiAtlas;

        spriteList.Clear();

        //把所有数字前缀找出来
        int idx = 0;
        offetX = 0f;
        TexLenBuffer.Length = 0;
        TexLenBuffer.Append(TextLen);
        TexBuffer.Length = 0;
        TexBuffer.Append(Text);

        this.maxHeight = 0f;
        for (int i = 0; i < showTextLen; i++)
        {
            // A digit character minus '0' gives its value; TextLen "221" with Text "n1n2x" reads
            // the names n1, n2 and x.
            var nameLen = TexLenBuffer[i] - '0';
            var spriteName = TexBuffer.ToString(idx, nameLen);
            idx += nameLen;
            var sprite = uiAtlasHolder.GetSprite(spriteName);
            spriteList.Add(sprite);
            // The tallest sprite sets the row height used for vertical centring.
            if (this.maxHeight < sprite.rect.height)
            {
                this.maxHeight = sprite.rect.height;
            }
        }

        for (int i = 0; i < vertexLen; i += 4)
        {
            float heightOffset = 0.0f;
            Sprite spiteNum = spriteList[i / 4];
            if (spiteNum.rect.height < this.maxHeight)
            {
                // Shorter sprites are centred vertically: height 30 in a row of height 40 gives an
                // offset of 5, so the quad spans y 5 to 35.
                heightOffset = (this.maxHeight - spiteNum.rect.height) * 0.5f;
            }
            //0
            vertices.Add(offetX, spiteNum.rect.height + heightOffset);

            //1
            vertices.Add(offetX, heightOffset);

            // x advances by each sprite's width, so sprites sit side by side and offetX ends as
            // the total row width in sprite pixels.
            offetX += spiteNum.rect.width;
            //2
            vertices.Add(offetX, spiteNum.rect.height + heightOffset);

            //3
            vertices.Add(offetX, heightOffset);

            // UVs are the sprite rect divided by the texture size; V0 is the top edge and V1 the
            // bottom, matching the vertex order top-left, bottom-left, top-right, bottom-right.
            float tU0 = ((spiteNum.rect.x / texture.width));
            float tV0 = ((spiteNum.rect.y + spiteNum.rect.height) / texture.height);
            float tU1 = ((spiteNum.rect.x + spiteNum.rect.width) / texture.width);
            float tV1 = ((spiteNum.rect.y / texture.height));

            uvs.Add(tU0, tV0);
            uvs.Add(tU0, tV1);
            uvs.Add(tU1, tV0);
            uvs.Add(tU1, tV1);
        }

        for (int i = 0; i < triLen; i += 6)
        {
            // Division binds tighter than the shift, so i = 0, 6, 12 give base vertices 0, 4, 8;
            // each quad becomes triangles (0,3,1) and (0,2,3) relative to that base.
            var tri = (i / 3 << 1);
            triangles.Add(tri);
            triangles.Add(tri + 3);
            triangles.Add(tri + 1);

            triangles.Add(tri);
            triangles.Add(tri + 2);
            triangles.Add(tri + 3);
        }

        // Clearing first and assigning vertices before triangles keeps Unity from rejecting
        // indices that point past the old vertex array.
        mesh.Clear();
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.uv = uvs.ToArray();
        meshFilter.mesh = mesh;
    }

    static UIAtlasHolder LoadAtlas(string atlasName)
    {
        UIAtlasHolder uiAtlas = null;
        if (string.IsNullOrEmpty(atlasName))
            return null;

        if (atlasMap.TryGetValue(atlasName, out uiAtlas))
            return uiAtlas;
        StringBuilder assetPath = new StringBuilder();
        // The bundle path is ugui/uiatlas/ followed by the atlas name.
        assetPath.AppendFormat("ugui/uiatlas/{0}", atlasName);
        AssetBundle assetbundle = SyncResLoader.LoadBundle(assetPath.ToString());
        if (assetbundle != null)
        {
            var assetNames = assetbundle.GetAllAssetNames();
            // Only the first asset in the bundle is loaded, as a UIAtlasHolder.
            uiAtlas = assetbundle.LoadAsset(assetNames[0], typeof(UIAtlasHolder)) as UIAtlasHolder;

            if (uiAtlas != null)
            {
                uiAtlas.Init();
                Texture2D tex = uiAtlas.uiAtlas;
                if (tex != null)
                {
                    // The shared material's main texture follows the most recently loaded atlas;
                    // renderers whose property block sets _MainTex use their own atlas instead.
                    spriteMaterial.mainTexture = tex;
                }
                atlasMap.Add(atlasName, uiAtlas);
                Util.AsyncUnloadAssetBundle(assetbundle, false);
                return uiAtlas;
            }
            else
            {
                Util.AsyncUnloadAssetBundle(assetbundle, false);
            }
        }
        // Reached when the bundle or its asset could not be loaded; null is cached and returned.
        atlasMap.Add(atlasName, null);
        return uiAtlas;
    }


    public float GetMeshOffetX()
    {
        // Width from the last completed build; an early return in GenerateFilter leaves the
        // previous value.
        return offetX;
    }
    public float GetMeshOffetY()
    {
        return maxHeight;
    }
}
