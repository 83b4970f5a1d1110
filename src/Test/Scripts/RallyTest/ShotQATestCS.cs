/*
 * Estimates by simulation how often each of three flags is left unset. The button in OnGUI resets
 * the counters, runs doShot 10000 times and logs the three totals. doShot loops through chained
 * random chance checks that set flags until two are set, then counts the one left out.
 */
using UnityEngine;

public class ShotQATestCS : MonoBehaviour
{
	private int LiServiseCount = 0;	 	//未安装的次数
	private int LinServiseCount = 0;
	private int HuangServiseCount = 0;
	
	void doShot()
	{
		bool bLi = false;		//安装或者不安装
		bool bLin = false;
		bool bHuang = false;
		
		int i = 0;				//安装计数
		// Every set raises i and every branch sets only an unset flag, so each call ends with
		// exactly two flags set; one pass may set both.
		while(i < 2)
		{
			if(!bLi)
			{
				int liRandom = Random.Range(0, 100);   //小李安装的概率
				
				if(liRandom < 30)        //小于这个概率
				{
					if(!bLin)							  //小林没有安装
					{
						bLin = true;					 //安装小林的服务
						i++;							//计数加1
					}
					else if(!bHuang)					//小黄没有安装
					{
						bHuang = true;					//安装小黄的服务
						i++;							//安装计数加1
					}
				}
			}
			
			if(!bHuang)			//接着按概率去安装
			{
				int huangRandom = Random.Range(0, 100);   //小黄服务
				
				if(huangRandom < 50)     //小于安装率
				{
					if(!bLin)									//如果小林没有安装服务
					{
						bLin = true;							//安装小林服务
						i++;									//安装计数加1
					}
					else if(!bLi)							//小李没有安装服务
					{
						bLi = true;							 //安装小李服务
						i++;								//安装计数加1
					}
				}
			}
			
			if(!bLin)					//小林没有安装时的默认安装
			{
				//default
				if(!bHuang)
				{
					bHuang = true;
					i ++;
				}
				else if(!bLi)
				{
					bLi = true;
					i ++;
				}
			}
		}
		
		if(!bLi)
		{
			LiServiseCount ++;
		}
		if(!bHuang)
		{
			HuangServiseCount ++;
		}
		if(!bLin)
		{
			LinServiseCount ++;
		}
	}
	
	void OnGUI()
	{
        if (GUI.Button(new Rect(100, 100, 200, 100), "Begin Shot Test"))
		{
			LiServiseCount = 0;
			LinServiseCount = 0;
			HuangServiseCount = 0;
			
			for(int i = 0; i < 10000; i++)
			{
				doShot();
			}
			
			Debug.LogWarning("xiao li servise: " + LiServiseCount + " xiao huang servise: " + HuangServiseCount + " xiao lin servise: " + LinServiseCount);
		}
	}
}
