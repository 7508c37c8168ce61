/*
 * Tracks whether the screen is portrait and tells registered watchers when that changes. The
 * constructor limits autorotation to the two landscape orientations, builds the watcher list,
 * hooks the private event to a fan-out over that list, runs one check and starts a per-frame
 * polling coroutine. The first check always raises the event, because isInit is still false; later
 * checks raise it only when the result flips. Watchers added afterwards can be given the cached
 * state straight away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

public class OrientationManager : Singleton<OrientationManager>
{
    bool isInit = false;

    readonly List<IOrientationWatchable> watchers;
    bool isPortrait;
    Coroutine portraitCheckCoroutine;

    // Event
    event Action<bool> OnPortraitChangedEvent;

    /// <summary>
    /// Setting a new value starts or stops the polling coroutine; setting the current value does
    /// nothing.
    /// </summary>
    private bool enablePortraitChangeCheck = true;
    public bool EnablePortraitChangeCheck
    {
        get
        {
            return enablePortraitChangeCheck;
        }
        set
        {
            if (enablePortraitChangeCheck != value)
            {
                enablePortraitChangeCheck = value;
                HandleCoroutine(enablePortraitChangeCheck);
            }
        }
    }

    private void HandleCoroutine(bool isStart)
    {
        // The handle is kept so only one polling loop runs and it can be stopped later.
        if (isStart && portraitCheckCoroutine == null)
        {
            portraitCheckCoroutine = Util.StartCoroutine(CheckPortraitChange());
            QLog.Log($"{GetType().Name} EnablePortraitChangeCheck StartCoroutine");
        }
        else if (portraitCheckCoroutine != null)
        {
            Util.StopCoroutine(portraitCheckCoroutine);
            portraitCheckCoroutine = null;
            QLog.Log($"{GetType().Name} EnablePortraitChangeCheck StopCoroutine");
        }
    }

    // Constructor
    public OrientationManager()
    {
        InitOrientation();
        // Must exist before the first check below, since that check always raises the event and
        // OnOrientationChanged iterates this list.
        watchers = new List<IOrientationWatchable>();
        // Use event system to emits orientation condition changed event.
        OnPortraitChangedEvent += OnOrientationChanged;
        CheckPortraitChangePrivate();

        HandleCoroutine(EnablePortraitChangeCheck);
    }

    //不管引擎初始化是什么方向，强制设置为横屏模式，业务里再判断方向
    [DoNotToLua]
    public void InitOrientation()
    {
        //强制横屏
        Screen.orientation = ScreenOrientation.AutoRotation;

        //以下代码为了始终显示横屏，例如：当设备横屏，可以设置正的横屏，也可以设置倒着的横屏（设备旋转180度）
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        // The isPortrait logged here is still its default false, because the constructor calls
        // this before the first check.
        QLog.Log($"{GetType().Name} InitOrientation Input.deviceOrientation: {Input.deviceOrientation}, Screen.orientation: {Screen.orientation}, isPortrait:{isPortrait}");
    }

    // Use to auto detect the aspect ratio changing on each target device(with difference OS) in order to emit the orientation change event
    IEnumerator CheckPortraitChange()
    {
        while (true)
        {
            CheckPortraitChangePrivate();
            // Yielding null resumes the loop on the next frame, so the check runs once per frame.
            yield return null;
        }
    }

    bool GetNowPortrait()
    {
        // Uses the screen's current resolution: 1080×1920 gives true, and a square resolution
        // counts as landscape.
        return Screen.currentResolution.height > Screen.currentResolution.width;
    }

    void CheckPortraitChangePrivate()
    {
        var nowPortrait = GetNowPortrait();
        if (!isInit || isPortrait != nowPortrait)
        {
            isInit = true;
            isPortrait = nowPortrait;

            if (OnPortraitChangedEvent != null)
            {
                OnPortraitChangedEvent(isPortrait);
                QLog.Log($"{GetType().Name} portrait changed, Input.deviceOrientation: {Input.deviceOrientation}, Screen.orientation: {Screen.orientation}, isPortrait:{isPortrait}");
            }
        }
    }

    public void InitPortraitChangeCheckEditor()
    {
    }

    // Portrait condition changed event handling
    private void OnOrientationChanged(bool isPortrait)
    {
        watchers.ForEach(watcher =>
        {
            watcher.OnOrientationChanged(isPortrait);
        });
    }

    // public methods
    [DoNotToLua]
    public void AddWatcher(IOrientationWatchable watcher, bool invokeCallbackOnAdded = true)
    {
        // A watcher that is already in the list is ignored, and it gets no immediate callback
        // either.
        if (!watchers.Contains(watcher))
        {
            watchers.Add(watcher);
            if (invokeCallbackOnAdded)
            {
                watcher.OnOrientationChanged(isPortrait);
            }
        }
    }

    [DoNotToLua]
    public void RemoveWatcher(IOrientationWatchable watcher)
    {
        if (watchers.Contains(watcher))
        {
            watchers.Remove(watcher);
        }
    }
}
