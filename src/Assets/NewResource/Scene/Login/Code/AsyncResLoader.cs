/*
 * Loads textures asynchronously for Lua callers. Each texture is served from
 * ModelResourceManager's texture cache when present; otherwise an asset bundle load is queued in a
 * BatchManager batch. The public entry points pack what the completion handler needs into
 * batchParams in a fixed order. Each handler reads that order back, builds the Texture2D results,
 * caches new ones and calls the Lua function. Every path that ends with a batch decrements
 * BatchRefCount once, whether it completes or stops on bad parameters.
 */
using UnityEngine;

public class AsyncResLoader
{

	public static void AsyncLoadCommTexFromLua(string[] resList,LuaInterface.LuaFunction loadCallBack)
	{
		if(resList == null || resList.Length == 0 || loadCallBack == null)
			return;

		// batchParams[0] is the callback. The completion handler casts index 0 back to a
		// LuaFunction and treats every later entry as a file name.
		var nBatch = BatchManager.instance.CreateBatchLoader(AssetLoadingCommTexComplete);
		nBatch.SetBatchName("AsyncLoadResFromLua");
		nBatch.batchParams.Clear();
		nBatch.batchParams.Add(loadCallBack);

		Texture2D[] commTexture = new Texture2D[resList.Length];
		int nLength = 0;
		for (int i = 0; i < resList.Length; i++) 
		{
			Texture2D inCache = ModelResourceManager.GetInstance().GetCommTexture2D2(resList[i]);
			if(inCache != null)
			{
				// A cached name gets an incache: prefix and no loader, so the handler skips it
				// when walking dependentLoaderQueue.
				nBatch.batchParams.Add("incache:"+resList[i]);
				commTexture[nLength] = inCache;
				++nLength;
				
			}
			else
			{
				nBatch.batchParams.Add(resList[i]);
				string abName = Util.GetAssetPath(resList[i]);
				// Loaders are queued only for uncached names and in resList order, which is the
				// order the handler's cursor consumes them in.
				BatchManager.instance.AddDependentLoaderToBatch(nBatch, abName, null, null, AssetPRI.DownloadPRI_Common, true);
			}
		}
		
		// When every texture is cached, the batch is never started: the callback runs now and the
		// reference is dropped here. For example, three names all cached give nLength 3 and an
		// immediate call.
		if(nLength == resList.Length)
		{
			loadCallBack.Call(commTexture);
			--nBatch.BatchRefCount;
		}
		else
		{
			nBatch.CmpInsertElementToBatch();
		}	
		commTexture = null;
	}


	public static void AsyncLoadTexture(string abName,string texName,LuaInterface.LuaFunction callback)
	{
		if (abName == "" || texName == "" || callback == null)
			return;

		// The key is abName_texName, so ui and icon give ui_icon. The handler rebuilds the same
		// key, so both formats must match.
		CommonConst.StringBuffer.Length = 0;
		CommonConst.StringBuffer.AppendFormat("{0}_{1}", abName, texName);
		string key = CommonConst.StringBuffer.ToString();
		Texture2D cacheTexture = ModelResourceManager.GetInstance().GetCommTexture2D2(key);
		if (cacheTexture != null)
			callback.Call(cacheTexture);
		else
		{
			// Params are stored as abName, texName, callback, and AssetLoadingTextureComplete
			// reads them back from indices 0 to 2.
			var nBatch = BatchManager.instance.CreateBatchLoader(AssetLoadingTextureComplete);
			nBatch.SetBatchName("AsyncLoadTexture");
			nBatch.batchParams.Clear();
			nBatch.batchParams.Add(abName);
			nBatch.batchParams.Add(texName);
			nBatch.batchParams.Add(callback);
			string abPath = Util.GetAssetPath(abName);
			BatchManager.instance.AddDependentLoaderToBatch(nBatch, abPath, null, null, AssetPRI.DownloadPRI_Common, false);
			nBatch.CmpInsertElementToBatch();
		}
	}

	private static void AssetLoadingTextureComplete(WWWLoaderBatch  batch)
	{
		if (!WWWLoaderBatch.CheckBatchValid(batch))
			return;

		int iCount = batch.batchParams.Count;
		if (iCount <= 2) 
		{
			--batch.BatchRefCount;
			QLog.LogWarning("AssetLoadingCommTexComplete: Invalid param count !!!");
			return;
		}
		string abName = batch.batchParams[0] as string;
		string texName = batch.batchParams[1] as string;
		LuaInterface.LuaFunction luaCallBack = batch.batchParams[2] as LuaInterface.LuaFunction;
		if(luaCallBack == null)
		{
			--batch.BatchRefCount;
			QLog.LogWarning("AssetLoadingCommTexComplete: luaCallBack is Null !!!");
			return;
		}
		
		DependentWWWAssetLoader dependentLoader2 = batch.dependentLoaderQueue[0];
		CommonConst.StringBuffer.Length = 0;
		CommonConst.StringBuffer.AppendFormat("{0}_{1}", abName, texName);
		string key = CommonConst.StringBuffer.ToString();
		// The cache is checked again before loading, so a texture cached while this batch was
		// pending is reused rather than loaded a second time.
		Texture2D cacheTexture = ModelResourceManager.GetInstance().GetCommTexture2D2(key);
		if (cacheTexture == null)
		{
			cacheTexture = dependentLoader2.MainLoader.assetBundle.LoadAsset<Texture2D>(texName);
			ModelResourceManager.GetInstance().AddCommTexture2D2(key, cacheTexture);
		}
	
		luaCallBack.Call(cacheTexture);
		--batch.BatchRefCount;
	}

	/// <summary>
	/// 资源载入回调函数
	/// </summary>
	/// <param name="batch"></param>
	private static void AssetLoadingCommTexComplete(WWWLoaderBatch  batch)
	{
		if (!WWWLoaderBatch.CheckBatchValid(batch))
			return;
		int iCount = batch.batchParams.Count;
		if (iCount <= 1) 
		{
			--batch.BatchRefCount;
			QLog.LogWarning("AssetLoadingCommTexComplete: Invalid param count !!!");
			return;
		}
		LuaInterface.LuaFunction luaCallBack = batch.batchParams[0] as LuaInterface.LuaFunction;
		if(luaCallBack == null)
		{
			--batch.BatchRefCount;
			QLog.LogWarning("AssetLoadingCommTexComplete: luaCallBack is Null !!!");
			return;
		}
		// There is one slot per name entry. With params [callback, a, incache:b, c], iCount is 4
		// and the array has 3 slots. a and c take loaders 0 and 1, and b comes from the cache.
		Texture2D[] commTexture = new Texture2D[iCount - 1];
		int nCursor = 0;
		for(int i=1; i<iCount; ++i)
		{
			string strFile2 = batch.batchParams[i] as string;
			if(strFile2.StartsWith("incache:"))
			{
				strFile2 = strFile2.Replace("incache:","");
				Texture2D inCache = ModelResourceManager.GetInstance().GetCommTexture2D2(strFile2);
				commTexture[i - 1] = inCache;
			}
			else
			{
				var dependentLoader2 = batch.dependentLoaderQueue[nCursor];
				// An uncached texture is taken as the bundle's mainAsset and cached under its
				// plain name, which is the key the incache: path looks up.
				Texture2D enable = dependentLoader2.MainLoader.assetBundle.mainAsset as Texture2D;
				ModelResourceManager.GetInstance().AddCommTexture2D2(strFile2,enable);
				commTexture[i - 1] = enable;
				nCursor++;
			}
		}
		luaCallBack.Call(commTexture);
		commTexture = null;
		--batch.BatchRefCount;		
	}
}
