/*
 * Shows the stat levels, coin and money prices and purchase state of the motorbike given by a
 * 1-based index, setting the buy buttons, the lock and the stat sprites of child objects.
 */
using UnityEngine;

public class InfoMotor : MonoBehaviour {
	public bool buy;
	public GameObject btBuy1;
	public GameObject btBuy2;
	public GameObject lbCoin;
	public GameObject lbMoney;
	public GameObject Lock;

	private int speed = 1;
	private int hp =1;
	private int nitro = 1;

	
	// Use this for initialization
	void Start () {
		GetInfo(MotoState.state_moto);
		
	}
	
	public void GetInfo(int index){
		// Stat levels for bikes 1 to 6. Any other index keeps the previous values, which start at
		// 1.
		switch (index ) {
		case 1:{
				speed = 2; 
				hp = 1;
				nitro = 1;
			}
			break;
		case 2:{ 	
				speed = 3; 
				hp = 2;
				nitro = 2;
			}
			break;
		case 3:{
				speed = 4; 
				hp = 2;
				nitro = 3;
			}
			break;
		case 4:{ 	
				speed = 4; 
				hp = 4;
				nitro = 3;
			}
			break;
		case 5:{
				speed = 4; 
				hp = 5;
				nitro = 4;
			}
			break;
		case 6:{ 	
				speed = 5; 
				hp = 5;
				nitro = 5;
			}
			break;
		default:
			break;
			
		}
		
		// The MotoState arrays are read at index − 1, so bike 1 uses entry 0.
		buy = MotoState.buyMoto[index - 1];
		lbCoin.GetComponent<dfLabel>().Text = formatString(MotoState.costCoinMoto[index-1]);
		lbMoney.GetComponent<dfLabel>().Text = formatString(MotoState.costMoneyMoto[index-1]);
		
		if (buy ) {
			btBuy1.SetActive(false);
			btBuy2.SetActive(false);
			Lock.SetActive(false);
		} else
        {
            // An unbought bike 1 to 4 shows both buy buttons, while bikes 5 and 6 show only
            // btBuy2.
            if (index < 5) { btBuy1.SetActive(true); btBuy2.SetActive(true); }
            else { btBuy1.SetActive(false); btBuy2.SetActive(true); }
            Lock.SetActive(true);
        }

        // Each child named InfoHp, InfoNitro or InfoSpeed gets the sprite named by its level digit
        // and is resized to that sprite's pixel size. For example, hp 4 selects sprite "4".
        foreach (Transform child in transform)
        {

            if (child.name == "InfoHp")
            {
                child.GetComponent<dfSprite>().SpriteName = string.Empty + hp;
                child.GetComponent<dfSprite>().Size = child.GetComponent<dfSprite>().SpriteInfo.sizeInPixels;
            }
            if (child.name == "InfoNitro")
            {
                child.GetComponent<dfSprite>().SpriteName = string.Empty + nitro;
                child.GetComponent<dfSprite>().Size = child.GetComponent<dfSprite>().SpriteInfo.sizeInPixels;
            }
            if (child.name == "InfoSpeed")
            {
                child.GetComponent<dfSprite>().SpriteName = string.Empty + speed;
                child.GetComponent<dfSprite>().Size = child.GetComponent<dfSprite>().SpriteInfo.sizeInPixels;
            }
            
        }
	}


	/// <summary>
	/// Digits are walked from the right, with a comma after every third one unless it is the last,
	/// and the result is reversed. For 1234567 the walk gives "765,432,1", which returns as
	/// "1,234,567"; 123 stays "123".
	/// </summary>
	public string formatString(int numb){
		string tempStr1 = string.Empty + numb;
		string tempStr2 = string.Empty;
		int count = 0;
		for (int j = tempStr1.Length -1 ; j >= 0 ; j--){ 
			count = count +1;
			if(count % 3 ==0 && count != tempStr1.Length)
				tempStr2 = tempStr2 + tempStr1[j]+ ","; 
			else tempStr2 = tempStr2 + tempStr1[j];
		}
		
		string resultString = string.Empty;
		for (int k = tempStr2.Length - 1; k >= 0; k--) {
			resultString = resultString  + tempStr2[k];
		}
		return resultString;
	}
}
