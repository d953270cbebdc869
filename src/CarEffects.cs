/*
 * Maps the car's effect slots to integer ids and registers their handlers with the shared handler
 * collection when the base Awake calls Instantiation. Each EffectType becomes an id from its enum
 * value. ExhaustSmoke is the exception: it fans out to one id per smoke handler, so every query or
 * command for it loops over the whole smoke array. The EffectType methods only translate ids and
 * pass them to the int-based methods inherited from EffectsHandler, which forward them to the
 * collection.
 */
using UnityEngine;
using WelbeVel.Effects.Impl;

public class CarEffects : EffectsHandler
{
    /// <summary>
    /// Set in the inspector. A null slot is skipped at registration, and later Play, Pause, Stop
    /// and IsPlaying calls for its id do nothing or return false.
    /// </summary>
    [SerializeField] protected EffectHandlerBase _collisionHit;
    [SerializeField] protected EffectHandlerBase _collisionCriticalHit;
    [SerializeField] protected EffectHandlerBase _collisionLooping;
    /// <summary>
    /// Each element gets its id from its array index through GetExhaustSmokeID, so reordering the
    /// array changes which id each smoke has.
    /// </summary>
    [SerializeField] protected EffectHandlerBase[] _exhaustSmokes;


    /// <summary>
    /// This offset is added on top of ExhaustSmoke so smoke ids sit past every named member. With
    /// ExhaustSmoke = 3, index 0 maps to 13 and index 2 maps to 15.
    /// </summary>
    private const int BaseExhaustID = 10;

    #region Getters

    public EffectHandlerBase CollisionHit
    {
        get { return _collisionHit; }
    }

    public EffectHandlerBase CollisionCriticalHit
    {
        get { return _collisionCriticalHit; }
    }

    public EffectHandlerBase CollisionLooping
    {
        get { return _collisionLooping; }
    }

    public EffectHandlerBase[] ExhaustSmokes
    {
        get { return _exhaustSmokes; }
    }

    #endregion

    /// <summary>
    /// For ExhaustSmoke this adds up the smokes, which use ids 13 and up.
    /// </summary>
    public int GetCountAlive(EffectType effectType)
    {
        if (effectType == EffectType.ExhaustSmoke)
        {
            // Sums over all smokes. With two smokes that each report 1 while playing, as
            // EffectHandler does, two playing smokes give 2.
            int count = 0;
            for (int i = 0; i < _exhaustSmokes.Length; i++)
            {
                count += _collection.CountAlive(GetExhaustSmokeID(i));
            }
            return count;
        }
        return _collection.CountAlive(GetID(effectType));
    }

    /// <summary>
    /// For ExhaustSmoke this is true while any smoke plays.
    /// </summary>
    public bool IsPlaying(EffectType effectType)
    {
        if (effectType == EffectType.ExhaustSmoke)
        {
            for (int i = 0; i < _exhaustSmokes.Length; i++)
            {
                // Returns on the first smoke found playing. Ids the collection does not know count
                // as not playing.
                if (IsPlaying(GetExhaustSmokeID(i)))
                {
                    return true;
                }
            }
            return false;
        }
        return IsPlaying(GetID(effectType));
    }

    public void Play(EffectType effectType)
    {
        if (effectType == EffectType.ExhaustSmoke)
        {
           
            for (int i = 0;  i < _exhaustSmokes.Length;  i++)
            {
                
                    // GetExhaustSmokeID returns an int, which does not convert implicitly to
                    // EffectType. This call therefore binds to the inherited Play(int) and does
                    // not recurse.
                    Play(GetExhaustSmokeID(i));
            }
        }
        else
        {
            Play(GetID(effectType));
        }
    }

    public void Play(EffectType effectType, Vector3 position)
    {
        if (effectType == EffectType.ExhaustSmoke)
        {

            for (int i = 0; i < _exhaustSmokes.Length; i++)
            {

                // Every smoke is placed at the same position.
                Play(GetExhaustSmokeID(i), position);
            }
        }
        else
        {
            Play(GetID(effectType), position);
        }
    }

    public void Play(EffectType effectType, Vector3 position, Quaternion rotation)
    {
        if (effectType == EffectType.ExhaustSmoke)
        {
            for (int i = 0; i < _exhaustSmokes.Length; i++)
            {

                Play(GetExhaustSmokeID(i), position, rotation);
            }
        }
        else
        {
            Play(GetID(effectType), position, rotation);
        }
    }

    public void Pause(EffectType effectType)
    {
        if (effectType == EffectType.ExhaustSmoke)
        {
            for (int i = 0; i < _exhaustSmokes.Length; i++)
            {

                Pause(GetExhaustSmokeID(i));
            }
        }
        else
        {
            Pause(GetID(effectType));
        }
    }

    public void Stop(EffectType effectType)
    {
        if (effectType == EffectType.ExhaustSmoke)
        {

            for (int i = 0; i < _exhaustSmokes.Length; i++)
            {

                Stop(GetExhaustSmokeID(i));
            }
        }
        else
        {
            Stop(GetID(effectType));
        }
    }

    /// <summary>
    /// Called by EffectsHandler.Awake after the collection has built its dictionary. Add calls made
    /// before that point would be refused by the collection's state check.
    /// </summary>
    protected override void Instantiation()
    {
        if (_collisionHit != null)
        {
            Add(GetID(EffectType.CollisionHit), _collisionHit);
        }
        if (_collisionCriticalHit != null)
        {
            Add(GetID(EffectType.CollisionCriticalHit), _collisionCriticalHit);
        }
        if (_collisionLooping != null)
        {
            Add(GetID(EffectType.CollisionLooping), _collisionLooping);
        }
        if (_exhaustSmokes != null)
        {
            for (int i = 0;  i < _exhaustSmokes.Length;  i++)
            {

                // Null array entries reach the base Add, which logs them and skips them.
                Add(GetExhaustSmokeID(i), _exhaustSmokes[i]);
            }
        }
    }

   protected int GetExhaustSmokeID (int i)
    {
        // Casts through EffectType only to reuse GetID. The sum 3 + 10 + i is not a named member,
        // and the result is the same int.
        return GetID((EffectType)((int)EffectType.ExhaustSmoke + (BaseExhaustID + i))) ;
    }

    protected EffectType GetEffectType(int id)
    {
        // A plain cast with no range check. For a smoke id such as 14 it gives an unnamed
        // EffectType value.
        return (EffectType) id;
    }

    protected int GetID(EffectType effectType)
    {
        return (int) effectType;
    }

    /// <summary>
    /// The numeric values are the collection ids. A new member numbered 13 or higher would share an
    /// id with a smoke, and because smokes are registered last, that smoke's Add would be rejected
    /// as a duplicate.
    /// </summary>
    public enum EffectType
    {
        CollisionHit = 0,
        CollisionCriticalHit = 1,
        CollisionLooping = 2,
        ExhaustSmoke = 3,
    }
}
