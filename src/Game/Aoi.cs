/*
 * Tracks which markers are inside the area of interest of which watchers on a 2D plane, and
 * reports enter and leave events per marker type to registered Lua functions and C# delegates.
 * Callers add entities, feed positions through EntityUpdate and drive everything by calling
 * OnUpdate each frame. OnUpdate first re-checks pending hot pairs, then tests current interest
 * pairs for leaving, then sorts entities by the Move bit and tests only pairs where at least one
 * side moved. Entities share state through the mode bits Move, Hot and Interest, and through a
 * version counter that lets stale hot pairs be dropped. All radii are stored squared and compared
 * against squared distances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class Aoi : Singleton<Aoi>
{
    // 实体
    class Entity
    {
        /// <summary>
        /// Key built by CreateId from type and typeId; the same key indexes mEntityMap.
        /// </summary>
        public int id;
        public AoiType type;
        public int typeId;
        /// <summary>
        /// Incremented by ChangeType; hot pairs keep a copy, and FlushPair drops a pair once this
        /// no longer matches.
        /// </summary>
        public int version;
        /// <summary>
        /// Bit set made of the Move, Hot and Interest flags below.
        /// </summary>
        public int mode;
        public bool isWatcher;
        public Vector2 curPos;
        /// <summary>
        /// Position at the last counted move; EntityUpdate sets Move only once curPos lies beyond
        /// the move radius from here.
        /// </summary>
        public Vector2 lastPos;
    }

    /// <summary>
    /// A watcher and marker found between the enter and hot radii, with the versions both had when
    /// the pair was recorded.
    /// </summary>
    struct EntityPair
    {
        public Entity watcher;
        public Entity marker;
        public int watcherVersion;
        public int markerVersion;
    }

    /// <summary>
    /// Move means the entity is re-tested on the next update, Hot means the marker waits in
    /// mHotEntityPair, and Interest means it sits in a watcher's interest list; markers with Hot or
    /// Interest are kept out of the pairing pass.
    /// </summary>
    static int Move = 1;
    static int Hot = 2;
    static int Interest = 4;

    public delegate void aoiDelegate(AoiType type, int typeid);
    
    public Aoi()
    {
        mEntityMap              =   new Dictionary<int, Entity>();
        mWatcherInterestMap     =   new Dictionary<Entity, List<Entity>>();
        mEnterCallBackMap       =   new Dictionary<AoiType, LuaFunction>();
        mLeaveCallBackMap       =   new Dictionary<AoiType, LuaFunction>();
        mEnterCallBackDelegateMap =   new Dictionary<AoiType, aoiDelegate>();
        mLeaveCallBackDelegateMap =   new Dictionary<AoiType, aoiDelegate>();

        mHotEntityPair          =   new List<EntityPair>();
        mStaticWatcher          =   new List<Entity>();
        mMoveWatcher            =   new List<Entity>();
        mStaticMarker           =   new List<Entity>();
        mMoveMarker             =   new List<Entity>();
        mTmpDelList2            =   new List<Entity>();

        // Leaving needs 45 units but entering needs under 39, so a marker between the two keeps
        // its current state instead of flickering.
        InitRadis(39f, 45f);
    }

    public static new Aoi GetInstance()
    {
        return Singleton<Aoi>.GetInstance();
    }

    /// <summary>
    /// FlushInterestEntity reads the Move bits before DistributeEntity clears them, so the leave
    /// test must run first; static watchers against static markers are not tested because neither
    /// side moved.
    /// </summary>
    public void OnUpdate()
    {
        // mEnabled starts false, so nothing is computed until SetEnable(true).
        if (!mEnabled)
        {
            return;
        }

        FlushPair();
        FlushInterestEntity();

        DistributeEntity();

        GenPairList(mStaticWatcher, mMoveMarker);
        GenPairList(mMoveWatcher, mStaticMarker);
        GenPairList(mMoveWatcher, mMoveMarker);
    }

    public void SetEnable(bool flag)
    {
        mEnabled = flag;
    }

    // 初始化半径数组
    private void InitRadis(float enterRadis, float leaveRadis)
    {
        // The lists hold 24 slots indexed by (int)AoiType; every enum value must be below 24 or
        // the assignment loop below throws.
        int listCount           =   24;
        mAoiEnterRadis2List     =   new List<float>(listCount);
        mAoiLeaveRadis2List     =   new List<float>(listCount);
        mHotRadis2List          =   new List<float>(listCount);

        mDefaultEnterRadis      =   enterRadis;
        mDefaultLeaveRadis      =   leaveRadis;
        float defaultEnterRadis2        =   mDefaultEnterRadis * mDefaultEnterRadis;
        float defaultLeaveRadis2        =   mDefaultLeaveRadis * mDefaultLeaveRadis;
        mMinEnterRadis          =   mDefaultEnterRadis;
        mHotFactor              =   2.5f;
        mMoveFactor             =   0.25f;
        // With the defaults: enter squared 1521, leave squared 2025, hot squared 3802.5 (about
        // 61.7 units), move squared 380.25, so a move counts after 19.5 units, half the enter
        // radius.
        mMoveRadis2             =   defaultEnterRadis2 * mMoveFactor;

        for (int i = 0; i < listCount; i++)
        {
            mAoiEnterRadis2List.Add(0.0f);
            mAoiLeaveRadis2List.Add(0.0f);
            mHotRadis2List.Add(0.0f);
        }

        foreach (AoiType tp in Enum.GetValues(typeof(AoiType)))
        {
            mAoiEnterRadis2List[(int)tp]    =   defaultEnterRadis2;
            mAoiLeaveRadis2List[(int)tp]    =   defaultLeaveRadis2;
            mHotRadis2List[(int)tp]         =   defaultEnterRadis2 * mHotFactor;
        }

        // Marks every watcher as moved so the next OnUpdate pairs them again under the new radii.
        foreach(Entity obj in mEntityMap.Values)
        {
            if(obj.isWatcher)
            {
                obj.mode |= Move;
            }
        }
    }

    /// <summary>
    /// Negative radii are ignored, and type must be below 24 because the lists are indexed
    /// directly. Example: SetRadis(t, 20, 25) stores 400, 625 and 1000, and since 20 is below the
    /// earlier minimum of 39 the move threshold drops to 100, a 10 unit move.
    /// </summary>
    public void SetRadis(AoiType type, float enterRadis, float leaveRadis)
    {
        if(enterRadis < 0.0f || leaveRadis < 0.0f)
        {
            return;
        }

        mAoiEnterRadis2List[(int)type]  =   enterRadis * enterRadis;
        mAoiLeaveRadis2List[(int)type]  =   leaveRadis * leaveRadis;
        mHotRadis2List[(int)type]       =   enterRadis * enterRadis * mHotFactor;

        // mMinEnterRadis only decreases, so the move threshold stays at half of the smallest enter
        // radius set for any type.
        if(enterRadis < mMinEnterRadis)
        {
            mMinEnterRadis              =   enterRadis;
            mMoveRadis2                 =   mMinEnterRadis * mMinEnterRadis * mMoveFactor;
        }

        foreach (Entity entity in mEntityMap.Values)
        {
            if (entity.isWatcher)
            {
                entity.mode |= Move;
            }
        }
    }

    /// <summary>
    /// Falls back to the default squared radius when the type index is past the end of the list.
    /// </summary>
    private float GetEnterRadis2(AoiType type)
    {
        int index = (int)type;
        if(mAoiEnterRadis2List.Count > index)
        {
            return mAoiEnterRadis2List[index];
        }

        return mDefaultEnterRadis * mDefaultEnterRadis;
    }

    private float GetLeaveRadis2(AoiType type)
    {
        int index = (int)type;
        if (mAoiLeaveRadis2List.Count > index)
        {
            return mAoiLeaveRadis2List[index];
        }

        return mDefaultLeaveRadis * mDefaultLeaveRadis;
    }

    private float GetHotRadis2(AoiType type)
    {
        int index = (int)type;
        if (mHotRadis2List.Count > index)
        {
            return mHotRadis2List[index];
        }

        return mDefaultEnterRadis * mDefaultEnterRadis * 2.5f;
    }

    /// <summary>
    /// Returns the squared distance, which matches the squared radii without a square root.
    /// </summary>
    private float Dist(Vector2 pos1, Vector2 pos2)
    {
        return Vector2.SqrMagnitude(pos1 - pos2);
    }
	
	private float Dist(Entity a, Entity b)
	{
		return Vector2.SqrMagnitude(a.curPos- b.curPos);
	}

    /// <summary>
    /// True while pos1 is within the move radius of pos2.
    /// </summary>
    private bool IsNear(Vector2 pos1, Vector2 pos2)
    {
        return Dist(pos1, pos2) <= mMoveRadis2;
    }


    // 清理
    public void ClearAll()
    {
        // Drops entities, interest lists and hot pairs without firing leave callbacks; registered
        // callbacks and radii stay.
        mEntityMap.Clear();
        mWatcherInterestMap.Clear();
        mHotEntityPair.Clear();
    }

    /// <summary>
    /// Example: type 3 with typeId 42 gives 30000042. typeId is taken modulo ten million, so
    /// typeIds 42 and 10000042 of one type map to the same id.
    /// </summary>
    int CreateId(AoiType type, int typeId)
    {
        return (int)type * 10000000 + typeId % 10000000;
    }

     /// <summary>
     /// An existing id is left untouched, position included, and simply returned. A new entity
     /// starts with Move so the next OnUpdate pairs it. The returned id is the key EntityUpdate and
     /// ChangeType expect.
     /// </summary>
     public int AddEntity(bool isWatcher, AoiType type, int typeId, Vector2 pos)
     {
         int id = CreateId(type, typeId);
 
         if (!mEntityMap.ContainsKey(id))
         {
             Entity entity = new Entity();
             entity.id = id;
             entity.curPos = pos;
             entity.lastPos = pos;
             entity.isWatcher = isWatcher;
             entity.type = type;
             entity.typeId = typeId;
             entity.mode = Move;
    
             mEntityMap[id] = entity;
         }

        return id;
     }

    /// <summary>
    /// A deleted watcher fires leave callbacks for every marker it holds, and its hot pairs are
    /// removed with Hot cleared from their markers so they return to pairing. A deleted marker is
    /// removed from the first interest list that contains it, without a leave callback, and every
    /// hot pair naming it is dropped. Both removal loops run backwards so RemoveAt does not shift
    /// unvisited items.
    /// </summary>
    public void DelEntity(AoiType type, int typeId)
    {
        Entity entity;
        int id = CreateId(type, typeId);

        if (mEntityMap.TryGetValue(id, out entity))
        {
            if (entity.isWatcher)
            {
                ClearWatcherInterest(entity);

                // 清理观察者在热区list中的无效对象
                for(int i = mHotEntityPair.Count - 1; i >= 0; i--)
                {
                    EntityPair pair = mHotEntityPair[i];
                    if(pair.watcher.id == id)
                    {
                        pair.marker.mode &= ~Hot;
                        mHotEntityPair.RemoveAt(i);
                    }
                }
            }
            else
            {
                // 清理实体marker在观察者兴趣列表中的关系
                foreach (Entity watcher in mWatcherInterestMap.Keys)
                {
                    List<Entity> markerList = mWatcherInterestMap[watcher];
                    bool isBreak = false;

                    for (int i = 0; i < markerList.Count; i++)
                    {
                        if (markerList[i].id == id)
                        {
                            markerList.RemoveAt(i);
                            isBreak = true;
                            break;
                        }
                    }

                    if(isBreak)
                    {
                        break;
                    }
                }

                // 清理marker在热list中的无效对象
                for(int i = mHotEntityPair.Count - 1; i >= 0; i--)
                {
                    EntityPair pair = mHotEntityPair[i];
                    if (pair.marker.id == id)
                    {
                        mHotEntityPair.RemoveAt(i);
                    }
                }
            }

            mEntityMap.Remove(id);
        }
    }

    //对外的借口，注册单位进入
    public void RegisterEnterCallBack(AoiType type, LuaFunction cb)
    {
        // Replaces any earlier function for the type; a null entry is kept but skipped when events
        // fire, and the Lua function runs before the delegate.
        mEnterCallBackMap[type] = cb;
    }

    //对外的借口，注册单位离开
    public void RegisterLeaveCallBack(AoiType type, LuaFunction cb)
    {
        mLeaveCallBackMap[type] = cb;
    }

    /// <summary>
    /// Same rules as the Lua registration, for C# handlers.
    /// </summary>
    public void RegisterEnterCallBackDelegate(AoiType type, aoiDelegate dg)
    {
        mEnterCallBackDelegateMap[type] = dg;
    }

    public void RegisterLeaveCallBackDelegate(AoiType type, aoiDelegate dg)
    {
        mLeaveCallBackDelegateMap[type] = dg;
    }

    /// <summary>
    /// curPos always follows, but lastPos and Move change only once the total drift from lastPos
    /// passes the move radius, so small steps add up. With defaults, steps of 5 units set Move on
    /// the fourth call, since 20 squared is 400, above 380.25. Unknown ids are ignored.
    /// </summary>
    public void EntityUpdate(int id, Vector2 pos)
    {
        Entity entity;
        if (mEntityMap.TryGetValue(id, out entity))
        {
            entity.curPos       =   pos;

            if (!IsNear(pos, entity.lastPos))
            {
                entity.lastPos  =   pos;
                entity.mode     |=  Move;
            }
        }
    }

    /// <summary>
    /// Fires leave callbacks and clears Interest for every marker in the watcher's list, then drops
    /// the list.
    /// </summary>
    private void ClearWatcherInterest(Entity watcher)
    {
        List<Entity> interestList;
        if (mWatcherInterestMap.TryGetValue(watcher, out interestList))
        {
            for (int i = 0; i < interestList.Count; i++)
            {
                DelFromInterestList(watcher, interestList[i]);
            }
            mWatcherInterestMap.Remove(watcher);
        }
    }

    /// <summary>
    /// Turning a watcher into a marker ends all its interests; turning an interested marker into a
    /// watcher removes it from the list holding it and fires its leave callback. The version bump
    /// makes FlushPair drop any hot pair it belongs to, and Move gets it paired again in its new
    /// role.
    /// </summary>
    public void ChangeType(int id, bool isWatcher)
    {
        Entity entity;
        if (mEntityMap.TryGetValue(id, out entity))
        {
            if(entity.isWatcher != isWatcher)
            {
                if (entity.isWatcher)
                {
                    ClearWatcherInterest(entity);
                }
                else if ((entity.mode & Interest) > 0)
                {
                    foreach (KeyValuePair<Entity, List<Entity>> kv in mWatcherInterestMap)
                    {
                        if (kv.Value.Remove(entity))
                        {
                            DelFromInterestList(kv.Key, entity);
                            break;
                        }
                    }
                }
                entity.isWatcher = isWatcher;
                entity.version++;
                entity.mode |= Move;
            }            
        }
    }

    /// <summary>
    /// Rebuilds the four working lists on every update, consuming the Move bit of each entity
    /// placed in a moving list. Markers with Hot or Interest are left out because FlushPair and
    /// FlushInterestEntity already track them.
    /// </summary>
    private void DistributeEntity()
    {
        mMoveWatcher.Clear();
        mStaticWatcher.Clear();
        mMoveMarker.Clear();
        mStaticMarker.Clear();

        Dictionary<int, Entity>.Enumerator  enumerator    =   mEntityMap.GetEnumerator();
        while(enumerator.MoveNext())
        {
            Entity entity   =   enumerator.Current.Value;
            int mode        =   entity.mode;

            if(entity.isWatcher)
            {
                if ((mode & Move) > 0)
                {
                    mMoveWatcher.Add(entity);
                    entity.mode = entity.mode & ~Move;
                }
                else
                {
                    mStaticWatcher.Add(entity);
                }                
            }
            else
            {
                if((mode & Hot) <= 0 && (mode & Interest) <= 0)
                {
                    if ((mode & Move) > 0)
                    {
                        mMoveMarker.Add(entity);
                        entity.mode = entity.mode & ~Move;
                    }
                    else
                    {
                        mStaticMarker.Add(entity);
                    }
                }
            }
        }
        enumerator.Dispose();

    }

    /// <summary>
    /// Interest is one bit per marker, so while one watcher holds a marker no other watcher can add
    /// it. Enter callbacks receive the numeric type and the typeId.
    /// </summary>
    private void AddToInterestList(Entity watcher, Entity marker)
    {
        if ((marker.mode & Interest) > 0)
        {
            return;
        }

        marker.mode |= Interest;

        List<Entity> list;
        if (!mWatcherInterestMap.TryGetValue(watcher, out list))
        {
            list = new List<Entity>();
            mWatcherInterestMap[watcher] = list;
        }

        list.Add(marker);

        LuaFunction func;
        if (mEnterCallBackMap.TryGetValue(marker.type, out func) && func != null)
        {
            func.Call((int)marker.type, marker.typeId);
        }

        aoiDelegate dg;
        if(mEnterCallBackDelegateMap.TryGetValue(marker.type, out dg) && dg != null)
        {
            dg(marker.type, marker.typeId);
        }
    }

    /// <summary>
    /// Only clears Interest and fires leave callbacks; the caller removes the marker from the list
    /// itself.
    /// </summary>
    private void DelFromInterestList(Entity watcher, Entity marker)
    {
        marker.mode &= ~Interest;

        LuaFunction func;
        if (mLeaveCallBackMap.TryGetValue(marker.type, out func) && func != null)
        {
            func.Call((int)marker.type, marker.typeId);
        }

        aoiDelegate dg;
        if (mLeaveCallBackDelegateMap.TryGetValue(marker.type, out dg) && dg != null)
        {
            dg(marker.type, marker.typeId);
        }
    }

    /// <summary>
    /// Hot keeps the marker out of DistributeEntity until FlushPair releases the pair.
    /// </summary>
    private void AddToHotList(Entity watcher, Entity marker)
    {
        marker.mode |= Hot;

        EntityPair ep;
        ep.watcher = watcher;
        ep.marker = marker;
        ep.watcherVersion = watcher.version;
        ep.markerVersion = marker.version;

        mHotEntityPair.Add(ep);
    }

    /// <summary>
    /// Uses the marker type's radii. With defaults: distance 30 gives 900, below 1521, so interest;
    /// 50 gives 2500, below 3802.5, so hot; 70 gives 4900, so nothing.
    /// </summary>
    private void GenPair(Entity watcher, Entity marker)
    {
        // 计算两者距离
		float dist = Dist(watcher, marker);

        // 在进入距离画上 加入兴趣列表
        if (dist < GetEnterRadis2(marker.type))
        {
            AddToInterestList(watcher, marker);
            return;
        }

        // 在热区距离 加入热区列表
        if (dist < GetHotRadis2(marker.type))
        {
            AddToHotList(watcher, marker);
            return;
        }
    }

    /// <summary>
    /// Tests every watcher against every marker, so cost grows with the product of both list sizes.
    /// </summary>
    private void GenPairList(List<Entity> watcherList, List<Entity> markerList)
    {
        for (int i = 0; i < watcherList.Count; i++)
        {
            for (int j = 0; j < markerList.Count; j++)
            {
                Entity watcher = watcherList[i];
                Entity marker = markerList[j];

                GenPair(watcher, marker);
            }
        }
    }

    /// <summary>
    /// Runs backwards so RemoveAt is safe. EntityPair is a struct copy, but watcher and marker are
    /// references, so mode changes reach the shared entities. A pair still between the enter and
    /// hot radii stays for the next update.
    /// </summary>
    private void FlushPair()
    {
        for(int i = mHotEntityPair.Count - 1; i >= 0; i--)
        {
            EntityPair ep = mHotEntityPair[i];

            // 实体身份变化
            if(ep.watcher.version != ep.watcherVersion || ep.marker.version != ep.markerVersion)
            {
                // 移出
                ep.marker.mode &= ~Hot;
                mHotEntityPair.RemoveAt(i);
                continue;
            }

            // 已加入兴趣
            if((ep.marker.mode & Interest)>0)
            {
                // 移出
                ep.marker.mode &= ~Hot;
                mHotEntityPair.RemoveAt(i);
                continue;
            }

            // 计算两者距离
			float dist = Dist(ep.watcher, ep.marker);

            // 出热区移出
            if (dist > GetHotRadis2(ep.marker.type))
            {
                // 移出
                ep.marker.mode &= ~Hot;
                mHotEntityPair.RemoveAt(i);
                continue;
            }

            // 在进入距离画上 加入兴趣列表
            if (dist < GetEnterRadis2(ep.marker.type))
            {
                AddToInterestList(ep.watcher, ep.marker);

                // 移出
                ep.marker.mode &= ~Hot;
                mHotEntityPair.RemoveAt(i);
                continue;
            } 
        }
    }

    /// <summary>
    /// A pair is tested for leaving only if either side still has Move, which DistributeEntity has
    /// not yet cleared. Removals are collected in mTmpDelList2 and applied after the scan so
    /// markerList is not changed while it is indexed.
    /// </summary>
    private void FlushInterestEntity()
    {
        Dictionary<Entity, List<Entity>>.Enumerator  enumerator   =   mWatcherInterestMap.GetEnumerator();
        while(enumerator.MoveNext())
        {
            Entity watcher              =   enumerator.Current.Key;

            bool watcherMoved           =   (watcher.mode & Move) > 0;
            List<Entity> markerList     =   enumerator.Current.Value;
            if(markerList.Count > 0)
            {
                mTmpDelList2.Clear();

                for(int j = 0; j < markerList.Count; j++)
                {
                    Entity marker = markerList[j];
                    if ((watcherMoved || (marker.mode & Move) > 0) && Dist(watcher, marker) > GetLeaveRadis2(marker.type))
                    {
                        DelFromInterestList(watcher, marker);
                        mTmpDelList2.Add(marker);
                    }
                }

                for(int j = 0; j < mTmpDelList2.Count; j++)
                {
                    markerList.Remove(mTmpDelList2[j]);
                }
            }    
        }
        enumerator.Dispose();

    }

    bool    mEnabled;

    float   mDefaultEnterRadis;                 //默认进入的范围
    float   mDefaultLeaveRadis;                 //默认离开的范围
    float   mMinEnterRadis;                     //最小进入范围
    List<float>  mAoiEnterRadis2List;           //存储每种观察者的对应范围
    List<float>  mAoiLeaveRadis2List;           //存储每种被观察者的对应范围
    List<float>  mHotRadis2List;                //每种观察者对应的热区范围
    float   mMoveRadis2;                        //监测是否移动了，所以不需要监控每一帧
    float   mHotFactor;                         //热区比例
    float   mMoveFactor;

    /// <summary>
    /// All entities keyed by the id from CreateId.
    /// </summary>
    Dictionary<int, Entity>                 mEntityMap;
    /// <summary>
    /// For each watcher, the markers currently inside its interest area.
    /// </summary>
    Dictionary<Entity, List<Entity>>        mWatcherInterestMap;
    Dictionary<AoiType, LuaFunction>        mEnterCallBackMap;
    Dictionary<AoiType, LuaFunction>        mLeaveCallBackMap;
    Dictionary<AoiType, aoiDelegate>         mEnterCallBackDelegateMap;
    Dictionary<AoiType, aoiDelegate>         mLeaveCallBackDelegateMap;

    List<EntityPair>                        mHotEntityPair;         // 热区实体对
    List<Entity>                            mStaticWatcher;
    List<Entity>                            mMoveWatcher;
    List<Entity>                            mStaticMarker;
    List<Entity>                            mMoveMarker;
    /// <summary>
    /// Scratch list reused for each watcher's removals in FlushInterestEntity.
    /// </summary>
    List<Entity>                            mTmpDelList2;
}
