// PoolManager stand-in: the named pools of spawned objects; Pools.Destroy(name) destroys a pool and what it holds.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
    private readonly Dictionary<string, GameObject> pools = new Dictionary<string, GameObject>();

    public bool Destroy(string poolName)
    {
        GameObject pool;
        if (!pools.TryGetValue(poolName, out pool))
        {
            return false;
        }
        pools.Remove(poolName);
        Object.Destroy(pool);
        return true;
    }
}
