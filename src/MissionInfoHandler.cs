/*
 * Holds the current mission selection as static state over a mission list loaded from
 * MissionItemRepository. Lookups call Setup lazily, so the list is loaded on first use of any
 * property or lookup. The index and the MissionData are stored side by side and set together by
 * SetCurrentMission. Lookups throw on a missing list, an out-of-range index or an unmatched name,
 * except the name-to-index lookup, which falls back to 0.
 */
using System;
using UnityEngine;

public static class MissionInfoHandler
{
    /// <summary>
    /// Set only after the repository returns, so if GetAll throws, the next access tries Setup
    /// again.
    /// </summary>
    private static bool _instantiated;
    private static MissionData _currentMissionData;
    private static int _currentMissionDataIndex = 0;
    private static MissionData[] _missions;

    public static MissionData CurrentMissionData
    {
        get
        {
            if (!_instantiated)
            {
                Setup();
            }
            // With nothing selected yet, the first mission is used; this matches
            // _currentMissionDataIndex, which starts at 0.
            if(_currentMissionData == null)
            {
                _currentMissionData = GetMissionDataByIndex(0);
            }
            return _currentMissionData;
        }
    }

    public static int CurrentMissionDataIndex
    {
        get
        {
            if (!_instantiated)
            {
                Setup();
            }
            return _currentMissionDataIndex;
        }
    }

    public static bool IsAtLastMission
    {
        get
        {
            if (!_instantiated)
            {
                Setup();
            }
            // With 5 missions, index 4 counts as the last. With an empty list, 0 >= -1 also counts
            // as the last, so no advance is attempted.
            return CurrentMissionDataIndex >= _missions.Length - 1;
        }
    }

    public static void SetCurrentMission(int index)
    {
        // The data is fetched before the index is written, so a throwing lookup leaves both the
        // index and the data unchanged.
        _currentMissionData = GetMissionDataByIndex(index);
        _currentMissionDataIndex = index;
    }

    public static void SetCurrentMission(string name)
    {
        // An unknown name throws here before the index is touched; the index lookup alone would
        // silently return 0.
        _currentMissionData = GetMissionDataByName(name);
        _currentMissionDataIndex = GetMissionDataIndexByName(name);
    }

    public static void SetCurrentMissionToNextMission()
    {
        // Stops at the end instead of wrapping around, so calling this on the last mission does
        // nothing.
        if (IsAtLastMission) return;

        Debug.Log("SetCurrentMissionToNextMission INDEX : " + _currentMissionDataIndex);
        _currentMissionDataIndex = _currentMissionDataIndex + 1;
        Debug.Log("SetCurrentMissionToNextMission INDEX : " + _currentMissionDataIndex);
        SetCurrentMission(_currentMissionDataIndex);
    }

    private static MissionData GetMissionDataByIndex(int index)
    {
        if (!_instantiated)
        {
            Setup();
        }

        if (_missions == null)
        {
            throw new NullReferenceException("_missions");
        }

        if (index < 0 || index >= _missions.Length)
        {
            throw new ArgumentOutOfRangeException("index");
        }

        MissionData missionData = _missions[index];
            
        if (missionData == null)
        {
            throw new NullReferenceException("missionData");
        }

        return missionData;
    }

    private static int GetMissionDataIndexByName(string name)
    {
        if (!_instantiated)
            Setup();
        if (_missions == null)
            throw new NullReferenceException("_missions");
        // Null entries are skipped; if no name matches, the result stays 0 and points at the first
        // mission.
        int index = 0;
        for (int i = 0; i < _missions.Length; ++i)
        {
            MissionData missionData = _missions[i];
            if (missionData == null)
                continue;
            if (missionData.MissionName == name)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    private static MissionData GetMissionDataByName(string name)
    {
        if (!_instantiated)
        {
            Setup();
        }

        if (_missions == null)
        {
            throw new NullReferenceException("_missions");
        }

        MissionData missionData = null;
        // With duplicate names the first match is returned, the one whose index
        // GetMissionDataIndexByName gives.
        foreach (MissionData data in _missions)
        {
            if (data.MissionName == name)
            {
                missionData = data;
                break;
            }
        }

        if (missionData == null)
        {
            throw new NullReferenceException("missionData");
        }

        return missionData;
    }
    
    private static void Setup()
    {
        MissionItemRepository repository = new MissionItemRepository();

        if (repository == null)
        {
            throw new NullReferenceException("repository");
        }

        _missions = repository.GetAll();

        _instantiated = true;
    }
}
