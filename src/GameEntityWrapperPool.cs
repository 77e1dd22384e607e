/*
 * Hands out one reusable wrapper per game entity. A dictionary returns the same wrapper on repeat
 * requests. On a miss, a free wrapper is taken from the preallocated list, or a new one is
 * appended when none is free. ReturnInstance unbinds and frees a wrapper, and Reset does this for
 * every wrapper in use.
 */
using System.Collections.Generic;

public class GameEntityWrapperPool
{
    private List<GameEntityWrapper> wrappers;
    private Dictionary<GameEntity, GameEntityWrapper> cache;

    public GameEntityWrapperPool(int initialSize)
    {
        wrappers = new List<GameEntityWrapper>(initialSize);

        for (int i = 0; i < initialSize; i++)
        {
            wrappers.Add(new GameEntityWrapper { pool = this, isPooled = true });
        }

        cache = new Dictionary<GameEntity, GameEntityWrapper>();
    }

    /// <summary>
    /// Gets the wrapper for the specified <paramref name="entity"/>
    /// </summary>
    /// <param name="entity"></param>
    /// <returns>A GameEntityWrapper instance</returns>
    public GameEntityWrapper GetWrapper(GameEntity entity)
    {
        // Caching
        if (cache.TryGetValue(entity, out var result)) { return result; }

        // There is no break, so the last free wrapper in the list is the one taken.
        for (int i = 0; i < wrappers.Count; i++)
        {
            var wrapper = wrappers[i];

            if (wrapper.isPooled)
            {
                result = wrapper;
            }
        }

        // Every wrapper is busy, so the list grows; for example, a 513th entity with 512
        // preallocated adds one.
        if (result == null)
        {
            result = new GameEntityWrapper { pool = this };
            wrappers.Add(result);
        }

        result.isPooled = false;
        result.entity = entity;

        cache.Add(entity, result);

        return result;
    }

    public void ReturnInstance(GameEntityWrapper instance)
    {
        cache.Remove(instance.entity);

        instance.entity = null;
        instance.isPooled = true;
    }

    public void Reset()
    {
        foreach (var wrapper in wrappers)
        {
            if (!wrapper.isPooled)
            {
                ReturnInstance(wrapper);
            }
        }
    }
}
