/*
 * Moves a coin from (x, 435) straight toward (160, 90), covering the distance in about 0.7 seconds
 * while scale shrinks by elapsed time, then sets state 2.
 */
using UnityEngine;

///////////////////////////////
// コイン用当たり判定クラス　///
///////////////////////////////

public class CoinObject {

	public float x,y;
	private Vector2 velocity;
	public float scale=1;
	
	int state=1;

	//コンストラクタ
	public CoinObject(float xx){
		x=(xx-61.5f)/(83.0f-61.5f)*480+(72.25f-xx)/100f*480;
		y=435f;
		velocity= new Vector2(320/2-x,90-y);
	}

	//更新
	public void Update(float deltaTime){

		if(state==1){
			x+=velocity.x*deltaTime/0.7f;
			y+=velocity.y*deltaTime/0.7f;
			scale-=deltaTime;
			
			if(y<=90){
				state=2;
			}
		}
	}

	//状態取得
	public int GetState(){
		return state;
	}


}//CoinObject
