/*
 * Counters for one match, sent to the server on completion; listItem starts as an empty list so
 * item ids can be appended without a null check.
 */
using System.Collections.Generic;

public class StatisticDataIngame
{
    public int campainId = 1;
    public int star;
    public int collectedCoinNum = 0;
    public int collectedItemNum = 0;
    public int usedSkillNum = 0;
    public int usedItemNum = 0;
    public bool isMapClear = false;
    public int killedBotNum = 0;
    public int killedBossNum = 0;
    public int destroyedFortressNum = 0;
    public int kill = 0;
    public List<int> listItem;

    public StatisticDataIngame()
    {
        this.listItem = new List<int>();
    }
}
