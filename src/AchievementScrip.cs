/*
 * Drives one achievement row on the Achievement screen. The inspector-set type picks one of seven
 * categories. Start reads that category's progress from MotoState, builds every category's tier
 * tables in CreatAchievement, and fills the row's child widgets, found by name, for the tier at
 * the shared index stateDistance[type-1]. AddAchi is the claim coroutine: it pays the tier's coins
 * through CoinLabelScrip, advances the index, redraws the row and writes all indices back to
 * MotoState. FixedUpdate animates the bar after a claim. Start must run before AddAchi, since it
 * allocates the lists and the static index array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AchievementScrip : MonoBehaviour {
    /// <summary>
    /// These constants are the type of each tier made in CreatAchievement and must match the list
    /// order, since lists are indexed by type-1.
    /// </summary>
    private int RUN=1,KILL=2,NITRO=3,COIN=4,COLDWEAPON=5,HOTWEAPON=6,MOTOR=7;
    /// <summary>
    /// Category of this row, 1 to 7 to match the constants above. A value outside that range makes
    /// every type-1 index go out of bounds.
    /// </summary>
    public int type;
    /// <summary>
    /// Progress for this row's category. It is read once in Start and not refreshed by AddAchi, so
    /// each claim compares the same value against the next target.
    /// </summary>
    private int current;
    private int target;
    /// <summary>
    /// While true, redraws keep the Get button disabled and the coin icon greyed. AddAchi clears it
    /// one second after a middle-tier claim.
    /// </summary>
    public bool getAchi;
    /// <summary>
    /// One tier list per category, indexed by type-1. Each list is built in rising target order, so
    /// the claim index steps through the tiers from easiest to hardest.
    /// </summary>
    private List<AchievementObject> [] listAchievement;
    private List<AchievementObject> distanceAchievement=new List<AchievementObject>();
    private List<AchievementObject> killAchievement=new List<AchievementObject>();
    private List<AchievementObject> nitroAchievement=new List<AchievementObject>();
    private List<AchievementObject> coinAchievement=new List<AchievementObject>();
    private List<AchievementObject> coldAchievement=new List<AchievementObject>();
    private List<AchievementObject> hotAchievement=new List<AchievementObject>();
    private List<AchievementObject> motorAchievement=new List<AchievementObject>();
    /// <summary>
    /// Index of the next unclaimed tier for each category, shared by every row through static
    /// storage. A value equal to the list's count means all tiers are claimed.
    /// </summary>
    public static int [] stateDistance;
    /// <summary>
    /// checkFill turns on the bar animation in FixedUpdate.
    /// </summary>
    private bool checkFill;
    /// <summary>
    /// tiendo is the fill currently shown and starts at 1; dich is the fill it eases down to.
    /// </summary>
    private float tiendo=1,dich;
    /// <summary>
    /// Cached so the claim coroutine does not allocate new wait objects on every claim.
    /// </summary>
    private WaitForSeconds delay1s,delay2s;
    // Use this for initialization
    void Start () {
        delay1s=new WaitForSeconds(1f);
        delay2s=new WaitForSeconds(2f);
        listAchievement=new List<AchievementObject>[7];
        // Each row's Start replaces the shared array with a fresh copy of MotoState's indices.
        // BackScrip copies this array back on Escape, so at least one row must have started first.
        stateDistance=new int[7];
        
        for(int i=0;i<7;i++)
        {
            listAchievement[i]=new List<AchievementObject>();
            stateDistance[i]=MotoState.stateDistance[i];
        }
        current=0;
    
        if(type==RUN)
        {
            current=(int)MotoState.distance;
        }
        if(type==KILL)
        {
            current=MotoState.kill;
        }
        if(type==NITRO)
        {
            current=MotoState.nitro;
        }
        if(type==COIN)
        {
            current=MotoState.coin;
        }
        if(type==COLDWEAPON)
        {
            // Counts bought cold weapons minus one, since i starts at -1. With two of four bought,
            // current is 1, which meets the single tier's target of 1; with none bought, current
            // is -1. The gun and motor branches count the same way over 4 and 6 slots.
            int i=-1;
        for(int j=0;j<4;j++)
        {
        if(MotoState.buyColdWeapon[j])
        {
        i++;
        }
        }
        current=i;
            }
        if(type==HOTWEAPON)
        {
            int i=-1;
        for(int j=0;j<4;j++)
        {
        if(MotoState.buyHotWeapon[j])
        {
        i++;
        }
        }
        current=i;
        }
        if(type==MOTOR)
        {
            int i=-1;
        for(int j=0;j<6;j++)
        {
        if(MotoState.buyMoto[j])
        {
        i++;
        }
        }
        current=i;
    }
        CreatAchievement();
        
        
        // All tiers of this category are claimed. The row shows the last tier with a disabled Done
        // button and a hidden coin icon, and shows progress against that tier's target, e.g.
        // 60000/50000 for distance.
        if(stateDistance[type-1]>=listAchievement[type-1].Count){
            target=(int)listAchievement[type-1][listAchievement[type-1].Count-1].target;
            foreach (Transform child in transform)
            {
                if(child.name=="Get")
                {
                child.GetComponent<dfButton>().IsEnabled=false;
                child.GetComponent<dfButton>().Text="Done";
                }
                if(child.name=="iconCoin")
                {
                child.GetComponent<dfSprite>().SpriteName="none";
                child.GetComponent<dfSprite>().ZOrder=6;
                }
                if(child.name=="chitieu")
                {
                    child.GetComponent<dfLabel>().Text=current+"/"+target;
                }
                if(child.name=="tiendo")
                {
                    child.GetComponent<dfSprite>().FillAmount=(float)current/target;
                }
                if(child.name=="Name")
                {
                    child.GetComponent<dfLabel>().Text=listAchievement[type-1][listAchievement[type-1].Count-1].namee;
                }
        if(child.name=="info")
        {
            child.GetComponent<dfLabel>().Text=listAchievement[type-1][listAchievement[type-1].Count-1].info;
        } 
            }
        }
        else
        {
        // Shows the tier at the claim index. Every target is at least 1, so the fill division
        // never divides by zero.
        target=(int)listAchievement[type-1][stateDistance[type-1]].target;
        foreach (Transform child in transform)
        {
                if(child.name=="chitieu")
                {
                    child.GetComponent<dfLabel>().Text=current+"/"+target;
                }

                if(child.name=="tiendo")
                {
                    child.GetComponent<dfSprite>().FillAmount=(float)current/target;
                }
                if(child.name=="iconCoin")
                {
                child.GetComponent<dfSprite>().ZOrder=6;
                
                    // The icon is greyed and the Get button disabled while progress is short of
                    // the target or getAchi is set. For example, Run with current 1500 and target
                    // 2000 shows 1500/2000, a fill of 0.75 and a disabled button.
                    if(current<target || getAchi==true)
                    {
                      child.GetComponent<dfSprite>().Color=new Color32(80,80,80,255);
                    }
                    
                }
                if(child.name=="Get")
                {
                child.GetComponent<dfButton>().Text=listAchievement[type-1][stateDistance[type-1]].coin+"";
                if(current<target  || getAchi==true)
                    {
                      child.GetComponent<dfButton>().IsEnabled=false;
                    }
                    
                }
                if(child.name=="tiendo")
                {
                    child.GetComponent<dfSprite>().FillAmount=(float)current/target;
                }

                if(child.name=="Name")
                {
                    child.GetComponent<dfLabel>().Text=listAchievement[type-1][stateDistance[type-1]].namee;
                }
        if(child.name=="info")
        {
            child.GetComponent<dfLabel>().Text=listAchievement[type-1][stateDistance[type-1]].info;
        }        
            }
        }
        }
    /// <summary>
    /// Lowers the fill by 0.1 per second of physics time until it reaches dich, then snaps to dich
    /// and stops. Going from 1 to 0.6 takes about four seconds. tiendo is not reset between claims,
    /// so if dich is above the shown fill, the first step snaps straight to it.
    /// </summary>
    void FixedUpdate()
    {
        if(checkFill)
        {
            if(tiendo>dich)
            {
                tiendo-=Time.deltaTime*0.1f;
            }else
            {
                tiendo=dich;
                checkFill=false;
            }
                   
        
    // Writes the fill on every step while animating, including the final snapped value.
    foreach (Transform child in transform)
        {
                if(child.name=="tiendo")
                {
                    child.GetComponent<dfSprite>().FillAmount=tiendo;
                }

        }
        }
    }
    /// <summary>
    /// Builds every category's tiers in ascending target order. Arguments are category, name,
    /// description, a MotoState counter (0 for purchase categories), target, coin reward and a
    /// flag. There are 9 distance tiers, 6 each for kill, nitro and coin, and one each for cold
    /// weapon, gun and motor.
    /// </summary>
    void CreatAchievement()
    {
        AchievementObject temp;
        temp=new AchievementObject(RUN,"Runer","Run 2,000m",MotoState.distance,2000,200,false);
        listAchievement[0].Add(temp);
        temp=new AchievementObject(RUN,"Fugitive","Run 5,000m",MotoState.distance,5000,500,true);
        listAchievement[0].Add(temp);
                        temp=new AchievementObject(RUN,"Never give up","Run 9,000m",MotoState.distance,9000,900,false);
        listAchievement[0].Add(temp);
        temp=new AchievementObject(RUN,"Marathoner","Run 11,000m",MotoState.distance,11000,1100,false);
        listAchievement[0].Add(temp);
        temp=new AchievementObject(RUN,"Like a wind","Run 15,000m",MotoState.distance,15000,1500,false);
        listAchievement[0].Add(temp);
        temp=new AchievementObject(RUN,"Flash","Run 20,000m",MotoState.distance,20000,2000,false);
        listAchievement[0].Add(temp);
        temp=new AchievementObject(RUN,"Reverse Flash","Run 25,000m",MotoState.distance,25000,2500,false);
        listAchievement[0].Add(temp);
        temp=new AchievementObject(RUN,"Speed of light","Run 30,000m",MotoState.distance,30000,3000,false);
        listAchievement[0].Add(temp);
        temp=new AchievementObject(RUN,"King of Speed","Run 50,000m",MotoState.distance,50000,5000,false);
        listAchievement[0].Add(temp);

        temp=new AchievementObject(KILL,"First Blood","Kill 50 motors",MotoState.kill,50,100,false);
        listAchievement[1].Add(temp);
        temp=new AchievementObject(KILL,"Double kill","Kill 100 motors",MotoState.kill,100,200,false);
        listAchievement[1].Add(temp);
        temp=new AchievementObject(KILL,"Triple Kill","Kill 200 motors",MotoState.kill,200,1000,false);
        listAchievement[1].Add(temp);
        temp=new AchievementObject(KILL,"Quadra Kill","Kill 500 motors",MotoState.kill,500,5000,false);
        listAchievement[1].Add(temp);
        temp=new AchievementObject(KILL,"Ghost Rider","Kill 700 motors",MotoState.kill,700,10000,false);
        listAchievement[1].Add(temp);
        temp=new AchievementObject(KILL,"Legendary","Kill 1,000 motors",MotoState.kill,1000,15000,false);
        listAchievement[1].Add(temp);

        temp=new AchievementObject(NITRO,"Lucky","Collect 50 nitro",MotoState.nitro,50,100,false);
        listAchievement[2].Add(temp);
        temp=new AchievementObject(NITRO,"Nitro Collector","Collect 100 nitro",MotoState.nitro,100,300,false);
        listAchievement[2].Add(temp);
        temp=new AchievementObject(NITRO,"More Nitro...","Collect 300 nitro",MotoState.nitro,300,500,false);
        listAchievement[2].Add(temp);
        temp=new AchievementObject(NITRO,"Seeker","Collect 500 nitro",MotoState.nitro,500,1000,false);
        listAchievement[2].Add(temp);
        temp=new AchievementObject(NITRO,"Wanderer","Collect 1,000 nitro",MotoState.nitro,1000,1500,false);
        listAchievement[2].Add(temp);
        temp=new AchievementObject(NITRO,"King of Road","Collect 2,000 nitro",MotoState.nitro,2000,5000,false);
        listAchievement[2].Add(temp);

        temp=new AchievementObject(COIN,"First Coin","Collect 100 coins",MotoState.coin,100,500,false);
        listAchievement[3].Add(temp);
        temp=new AchievementObject(COIN,"Coin Collector","Collect 500 coins",MotoState.coin,500,1000,false);
        listAchievement[3].Add(temp);
        temp=new AchievementObject(COIN,"Don't Stop","Collect 1,000 coins",MotoState.coin,1000,2000,false);
        listAchievement[3].Add(temp);
        temp=new AchievementObject(COIN,"The Rich","Collect 5,000 coins",MotoState.coin,5000,3000,false);
        listAchievement[3].Add(temp);
        temp=new AchievementObject(COIN,"Thousandaires","Collect 10,000 coins",MotoState.coin,10000,4000,false);
        listAchievement[3].Add(temp);
        temp=new AchievementObject(COIN,"Bounty Hunter","Collect 15,000 coins",MotoState.coin,15000,5000,false);
        listAchievement[3].Add(temp);

        // Purchase categories have a single tier with target 1. Index 0 equals Count-1, so
        // claiming it takes the last-tier path in AddAchi.
        temp=new AchievementObject(COLDWEAPON,"First weapon","Buy one cold weapon",0,1,2000,false);
        listAchievement[4].Add(temp);
        temp=new AchievementObject(HOTWEAPON,"First gun","Buy one gun",0,1,2000,false);
        listAchievement[5].Add(temp);
        temp=new AchievementObject(MOTOR,"First Moto","Buy one motor",0,1,2000,false);
        listAchievement[6].Add(temp);
    }
    /// <summary>
    /// Claim coroutine; toado is passed to AddCoin as the reward's position. If the index is
    /// already past the list, nothing is paid, but the final copy to MotoState still runs.
    /// </summary>
    public IEnumerator AddAchi(Vector2 toado){ 
        if(stateDistance[type-1]>=listAchievement[type-1].Count){
        }
        else if(stateDistance[type-1]==listAchievement[type-1].Count-1)
        {
                   // Last tier: the button and icon are blanked first and the reward is paid after
                   // two seconds. The index is raised only after that, so during the wait it still
                   // names the claimed tier.
                   foreach (Transform child in transform)
            {
                if(child.name=="Get")
                {
                child.GetComponent<dfButton>().IsEnabled=false;
                child.GetComponent<dfButton>().Text=string.Empty;
                }
                if(child.name=="iconCoin")
                {
                child.GetComponent<dfSprite>().ZOrder=6;
                child.GetComponent<dfSprite>().SpriteName="none";
                }
            }
            yield return delay2s;
            ((CoinLabelScrip)GameObject.Find("sovang").GetComponent("CoinLabelScrip")).AddCoin(listAchievement[type-1][stateDistance[type-1]].coin,toado); 
            if(GoogleAnalytics.instance )
            {
                    
                GoogleAnalytics.instance.LogScreen("Get achievement "+listAchievement[type-1][stateDistance[type-1]].namee);
            }
                stateDistance[type-1]++;
            }
            else
            {
              
                // Middle tiers raise the index first, so the reward is read at index-1 and the new
                // target at the raised index. Example: Run at index 0 with current 3000 pays 200
                // coins, target becomes 5000, and the bar animates down toward 0.6.
                stateDistance[type-1]++;
                ((CoinLabelScrip)GameObject.Find("sovang").GetComponent("CoinLabelScrip")).AddCoin(listAchievement[type-1][stateDistance[type-1]-1].coin,toado);
                target=(int)listAchievement[type-1][stateDistance[type-1]].target;

                checkFill=false;
                // When the next target is already met, no animation runs and the fill is set
                // directly below, e.g. 6000/5000 gives 1.2.
                if(current<target)
                {
                checkFill=true;
                dich=(float) current/target;
                }

        foreach (Transform child in transform)
        {
                if(child.name=="chitieu")
                {
                    child.GetComponent<dfLabel>().Text=current+"/"+target;
                }

                if(child.name=="tiendo"&& !checkFill)
                {
                    child.GetComponent<dfSprite>().FillAmount=(float)current/target;
                }
                
                if(child.name=="iconCoin")
                {
                child.GetComponent<dfSprite>().ZOrder=6;
                
                    if(current<target || getAchi==true)
                    {
                      child.GetComponent<dfSprite>().Color=new Color32(80,80,80,255);
                    }
                    
                }
                if(child.name=="Get")
                {
                    if(current<target || getAchi==true)
                    {
                      child.GetComponent<dfButton>().IsEnabled=false;
                    }
                    
                child.GetComponent<dfButton>().Text=listAchievement[type-1][stateDistance[type-1]].coin+"";
                }

                if(child.name=="Name")
                {
                    child.GetComponent<dfLabel>().Text=listAchievement[type-1][stateDistance[type-1]].namee;
                }
        if(child.name=="info")
        {
            child.GetComponent<dfLabel>().Text=listAchievement[type-1][stateDistance[type-1]].info;
        }        
        }
                // After one second, getAchi is cleared. The button and icon are re-enabled only if
                // the next tier is already met.
                yield return delay1s;
                getAchi=false;
                                foreach (Transform child in transform)
            {
                if(child.name=="Get")
                {
                    if(current>=target)
                    {
                      child.GetComponent<dfButton>().IsEnabled=true;
                    }
                    
                }
                if(child.name=="iconCoin")
                {
                child.GetComponent<dfSprite>().ZOrder=6;
                
                    if(current >= target)
                    {
                      child.GetComponent<dfSprite>().Color=new Color32(255,255,255,255);
                    }
                    
                }
            }
                    }
                    // Writes every category's index back to MotoState. This runs on all three
                    // paths.
                    for(int i=0;i<7;i++)
                {
                    MotoState.stateDistance[i]=stateDistance[i];
                }
        }
}
