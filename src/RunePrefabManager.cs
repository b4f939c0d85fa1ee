/*
 * Keeps one persistent instance that maps each rune type to its template, built in Start from the
 * inspector list. Callers get either the shared template or a new copy of it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunePrefabManager : MonoBehaviour
{
    [HideInInspector]
    public static RunePrefabManager Instance;

    public List<RunePrefab> runePrefabs;
    private Dictionary<GameContants.RUNE_TYPE, RunePrefab> runePrefabDictionary = new Dictionary<GameContants.RUNE_TYPE, RunePrefab>();

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(transform.root.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        foreach(var runePrefab in runePrefabs)
        {
            // Add throws if two templates share a runeType.
            runePrefabDictionary.Add(runePrefab.runeType, runePrefab);
        }
    }

    public RunePrefab CreateRunePrefab(GameContants.RUNE_TYPE runeType)
    {
        // Lookups made before Start has run, or for a type without a template, throw
        // KeyNotFoundException. This method returns a fresh copy, not the shared template.
        return Instantiate<RunePrefab>(runePrefabDictionary[runeType]);
    }

    public RunePrefab GetRunePrefab(GameContants.RUNE_TYPE runeType)
    {
        return runePrefabDictionary[runeType];
    }
}
