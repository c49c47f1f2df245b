/*
 * Keeps a single scene-persistent instance holding upgrade tables for the three bonuses, and
 * answers price, stat and level-up queries from the bonus levels stored in GameSettingsScript. The
 * fly bonus reads the seagull level, and the tnt and nitro bonuses read their own levels. Each
 * stat table stores a base value at index 0 followed by per-level increments. Current stats are
 * therefore running sums up to the current level, while next-level figures are the single
 * increment at the next index. Levels are read as 1-based.
 */
using UnityEngine;

public class BonusSettingsScript : MonoBehaviour
{
    /// <summary>
    /// Length of every per-level table; the next-level getters expect a level below this.
    /// </summary>
    public static int maxLevel = 8;

    public enum bonus
    {
        fly, tnt, nitro
    }

    /// <summary>
    /// Read directly rather than summed, indexed by the current level minus one.
    /// </summary>
    private int[] price;

    private int[] speedSeagull;
    private float[] durationSeagull;

    private float[] useTnt;
    
    private int[] speedNitro;
    private float[] durationNitro;

    /// <summary>
    /// Static guard so only the first instance survives; later copies destroy themselves in Awake.
    /// </summary>
    static bool exist = false;
    
    GameSettingsScript settings;
    
    void Awake()
    {
        if (!exist)
        {
            exist = true;
            DontDestroyOnLoad(this);
        }
        else
        {
            // Returning here keeps a duplicate from looking up settings or filling tables.
            DestroyImmediate(gameObject);
            return;
        }
        
        // An object named GameSettings must exist when the first instance wakes.
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

        useTnt = new float[maxLevel];
        
        // Index 0 is the level-1 base and later entries add per level, so TNT at level 3 totals 3
        // + 0.2 + 0.2 = 3.4.
        useTnt[0] = 3;
        useTnt[1] = 0.2f;
        useTnt[2] = 0.2f;
        useTnt[3] = 0.3f;
        useTnt[4] = 0.3f;
        useTnt[5] = 0.4f;
        useTnt[6] = 0.4f;
        useTnt[7] = 0.5f;
        
        speedNitro = new int[maxLevel];
        // Nitro at level 2 has a speed of 22 + 1 = 23.
        speedNitro[0] = 22;
        speedNitro[1] = 1;
        speedNitro[2] = 1;
        speedNitro[3] = 1;
        speedNitro[4] = 1;
        speedNitro[5] = 1;
        speedNitro[6] = 1;
        speedNitro[7] = 1;
        
        durationNitro = new float[maxLevel];
        durationNitro[0] = 1.3f;
        durationNitro[1] = 0.1f;
        durationNitro[2] = 0.1f;
        durationNitro[3] = 0.1f;
        durationNitro[4] = 0.1f;
        durationNitro[5] = 0.1f;
        durationNitro[6] = 0.1f;
        durationNitro[7] = 0.1f;
        
        speedSeagull = new int[maxLevel];
        speedSeagull[0] = 24;
        speedSeagull[1] = 1;
        speedSeagull[2] = 1;
        speedSeagull[3] = 1;
        speedSeagull[4] = 1;
        speedSeagull[5] = 1;
        speedSeagull[6] = 1;
        speedSeagull[7] = 1;
        
        durationSeagull = new float[maxLevel];
        // Seagull at level 2 has a duration of 2.3 + 0.1 = 2.4.
        durationSeagull[0] = 2.3f;
        durationSeagull[1] = 0.1f;
        durationSeagull[2] = 0.1f;
        durationSeagull[3] = 0.1f;
        durationSeagull[4] = 0.1f;
        durationSeagull[5] = 0.1f;
        durationSeagull[6] = 0.1f;
        durationSeagull[7] = 0.1f;
        
        price = new int[maxLevel];
        price[0] = 5;
        price[1] = 10;
        price[2] = 100;
        price[3] = 250;
        price[4] = 450;
        price[5] = 700;
        price[6] = 1000;
        price[7] = 1350;
    }
    
    void Start ()
    {
        
    }
    
    public int GetPrice(bonus currBonus)
    {
        // Level 1 reads price[0] = 5, so levels must be at least 1.
        if (currBonus == bonus.fly)
        {
            return price[settings.MyLevelSeagull - 1];
        }
        else if (currBonus == bonus.tnt)
        {
            return price[settings.MyLevelTNT - 1];
        }
        else if (currBonus == bonus.nitro)
        {
            return price[settings.MyLevelNitro - 1];
        }
        
        return 0;
    }

    /// <summary>
    /// Sums speed entries for levels 1 through the current level; tnt has no speed table and yields
    /// 0.
    /// </summary>
    public int GetCurrSpeed(bonus currBonus)
    {
        int returnValue = 0;
        int level = 0;
        
        if (currBonus == bonus.fly)
        {
            level = settings.MyLevelSeagull;
            for (int i = 0; i < level; i++)
            {
                returnValue += speedSeagull[i];
            }
        }
        else if (currBonus == bonus.nitro)
        {
            level = settings.MyLevelNitro;
            for (int i = 0; i < level; i++)
            {
                returnValue += speedNitro[i];
            }
        }
        
        return returnValue;
    }
    

    
    /// <summary>
    /// True when the current count from settings reaches the levelUpRef threshold for the bonus's
    /// current level, read as level minus one.
    /// </summary>
    public bool CanLevelUp(bonus currBonus)
    {
        if (currBonus == bonus.fly)
        {
            if (settings.GetCurrentSeagull() >= settings.levelUpRef[settings.MyLevelSeagull-1])
            {
                return true;
            }
        }
        else if (currBonus == bonus.tnt)
        {
            if (settings.GetCurrentTNT() >= settings.levelUpRef[settings.MyLevelTNT-1])
            {
                return true;
            }
        }
        else if (currBonus == bonus.nitro)
        {
            if (settings.GetCurrentNitro() >= settings.levelUpRef[settings.MyLevelNitro-1])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same running sum as GetCurrSpeed but over the duration tables, with tnt using useTnt.
    /// </summary>
    public float GetCurrDuration(bonus currBonus)
    {
        float returnValue = 0;
        int level = 0;

        if (currBonus == bonus.fly)
        {
            level = settings.MyLevelSeagull;
            for (int i = 0; i < level; i++)
            {
                returnValue += durationSeagull[i];
            }
        }
        else if (currBonus == bonus.tnt)
        {
            level = settings.MyLevelTNT;
            for (int i = 0; i < level; i++)
            {
                returnValue += useTnt[i];
            }
        }
        else if (currBonus == bonus.nitro)
        {
            level = settings.MyLevelNitro;
            for (int i = 0; i < level; i++)
            {
                returnValue += durationNitro[i];
            }
        }

        return returnValue;
    }
    
    /// <summary>
    /// With 0-based tables, index equal to the current level is the next level's increment, so
    /// seagull at level 1 reads speedSeagull[1] = 1.
    /// </summary>
    public int GetNextSpeed(bonus currBonus)
    {
        if (currBonus == bonus.fly)
        {
            return speedSeagull[settings.MyLevelSeagull];
        }
        else if (currBonus == bonus.nitro)
        {
            return speedNitro[settings.MyLevelNitro];
        }
        
        return 0;
    }

    
    /// <summary>
    /// Returns the next level's duration increment using the same indexing as GetNextSpeed.
    /// </summary>
    public float GetNextDuration(bonus currBonus)
    {
        if (currBonus == bonus.fly)
        {
            return durationSeagull[settings.MyLevelSeagull];
        }
        else if (currBonus == bonus.tnt)
        {
            return useTnt[settings.MyLevelTNT];
        }
        else if (currBonus == bonus.nitro)
        {
            return durationNitro[settings.MyLevelNitro];
        }
        
        return 0;
    }
}
