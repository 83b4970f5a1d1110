/*
 * Computes spawn positions for items on a lane and creates no objects. FuncPaveSetType turns a
 * pattern string into car positions, one row per comma-separated group. The two FuncPaveCoin
 * overloads first load start, step, count and layout into the fields through the matching GetData.
 * They then walk count steps from the start, reversing the sideways or vertical part of the step
 * whenever the next point would leave the lane bounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaveItem : MonoBehaviour
{
	private int m_nNumber = 0;
	private Vector3 m_vctStart = Vector3.zero;
	private Vector3 m_vctStep = Vector3.zero;
	private float m_fRoadLen = 0;			//铺的车道长度
	private float m_fTrackWidth = 0;        //车道的实际左右有效宽度
	private float m_fMaxWidth = 0;
	private float m_fMinWidth = 0;
	private float m_fMaxHeigh = 0;
	private float m_fMinHeigh = 0;
	private string m_sType = "line"; 

	/// <summary>
	/// 取出铺设参数：开始坐标，间距，数量，摆放方式
	/// </summary>
	void GetData(ItemModel ciMethod, bool isEditor = false)
	{

		// The bounds are x from minus to plus the track width and y from 0 to 2, and FuncPaveCoin
		// checks every new point against them.
		m_fTrackWidth = GameInfo.trackWidth;             //车道移动范围，用静态变量来声明
		m_fMaxWidth = GameInfo.trackWidth;
		m_fMinWidth = -GameInfo.trackWidth;
		m_fMaxHeigh = 2;
		m_fMinHeigh = 0;

		m_vctStart = AnalyzeModelInfo.StrToVector(ciMethod.startPosition);     //坐标串解析成vector3
		m_vctStep = AnalyzeModelInfo.StrToVector(ciMethod.stepLen);			  //取出间距
		m_nNumber = ciMethod.amount;											//取出数量
		m_sType = ciMethod.placeMethod;										//取出摆放方式

	}

	void GetData(LevelSituationModel lSModel, bool isEditor = false)
	{

		m_fTrackWidth = GameInfo.trackWidth;             //车道移动范围，用静态变量来声明
		m_fMaxWidth = GameInfo.trackWidth;
		m_fMinWidth = -GameInfo.trackWidth;
		m_fMaxHeigh = 2;
		m_fMinHeigh = 0;

		m_vctStart = AnalyzeModelInfo.StrToVector(lSModel.sPutPos);     //坐标串解析成vector3
		m_vctStep = AnalyzeModelInfo.StrToVector(lSModel.sPutStep);			  //取出间距
		m_nNumber = lSModel.byNumber;											//取出数量
		// This model carries no layout, so coins from it always go in a straight line.
		m_sType = "line";										//直线摆放

	}

	//超车方式的车道障碍物摆放方式，逗号分隔每一排
	string[] m_arrPaveCar_overtake = { "010,101", "101,010", "110,001", "011,100", "100,011", "001,110" };

	//单排的车道障碍物摆放方式
	string[] m_arrPaveCar_duck = { "100", "010", "001", "110", "101", "001" };
	/// <summary>
	/// 铺设车道上的小车，返回小车的位置表
	/// </summary>
	public List<Vector3> FuncPaveSetType( int type, int index, Vector3 vctStart, Vector3 vctStep)//type为摆放方式的类型，index为该类型中的第几种，1为超车方式
	{
		#region 步骤1：获得小车的摆放方式
		List<Vector3> allPos = new List<Vector3>();
		allPos.Clear();

		string sCar = string.Empty;
		// A type other than 1 or 2 leaves sCar empty and yields an empty list; for either table,
		// index must be 0 to 5.
		switch( type )
		{
			case 1:
				sCar = m_arrPaveCar_overtake[index];
				break;
			case 2:
				sCar = m_arrPaveCar_duck[index];
				break;
		}

		if ( sCar.Length <= 0 )      							 //检测获得的摆放方式是否为空
		{
			return allPos;
		}
		#endregion

		#region 步骤2：计算位置坐标
		// Example: pattern "010,101", start (-2,0,0), step (2,0,5). Row one gives a car at
		// (0,0,0); z then rises to 5 and x resets to -2, so row two gives (-2,0,5) and (2,0,5).
		int n = -1;
		int m = 0;
		Vector3 vctPos = vctStart;
		while ( true )
		{
			n++;
			m = n;
			// n stops at the comma, so the next pass starts one character after it; -1 means the
			// rest of the string is the last row.
			n = sCar.IndexOf( ",", n );
			if ( n < 0 )                                             //没有逗号了，处理最后一排
			{
				string sCarWay = sCar.Substring( m, sCar.Length - m );
				foreach ( char s in sCarWay )
				{
					if ( s == '1' )
					{
						Vector3 v = vctPos;
						allPos.Add( v );
					}
					vctPos.x += vctStep.x;
				}
				break;
			}
			else                                                 //处理当前一排，然后横向复位、纵向前进vctStep.z
			{
				string sCarWay = sCar.Substring( m, n - m );
				foreach ( char s in sCarWay )
				{
					if ( s == '1' )
					{
						Vector3 v = vctPos;
						allPos.Add( v );						//返回需求车子的位置表
					}
					vctPos.x += vctStep.x;
				}	

				vctPos.z += vctStep.z;
				vctPos.x = vctStart.x;
			}
		}

		#endregion

		return allPos;				   //返回需求小车的坐标位置
	}

	/// <summary>
	/// 铺设车道金币
	/// </summary>
	public List<Vector3> FuncPaveCoin( ItemModel ciMethod, bool isEditor = false )
	{
		GetData( ciMethod, isEditor );

		#region 步骤1：金币铺设的检测
		List<Vector3> allPos = new List<Vector3>();
		allPos.Clear();

		if ( m_nNumber == 0 )						//检测 
		{
			return allPos;
		}
		#endregion

		#region 步骤2：开始进行铺设
		Vector3 vStepX = Vector3.zero;
		Vector3 vStepH = Vector3.zero;
		Vector3 vctPos = m_vctStart;
		// An unknown layout leaves both steps zero, so every coin lands on the start point.
		switch ( m_sType )
		{
			case "line":
				vStepX = new Vector3( 0, 0, m_vctStep.z );        //三个参数的初始化
				vStepH = new Vector3( 0, 0, m_vctStep.z );
				break;
			case "bevel":
				vStepX = new Vector3( m_vctStep.x, 0, m_vctStep.z );
				vStepH = new Vector3( -m_vctStep.x, 0, m_vctStep.z );
				break;
			case "circle":
				vStepX = new Vector3( 0, m_vctStep.y, m_vctStep.z );
				vStepH = new Vector3( 0, -m_vctStep.y, m_vctStep.z );
				break;
		}

		Vector3 vTempStep = vStepX;
		Vector3 vTempWay = vStepH;
		for ( int i = 0; i < m_nNumber; i++ )
		{
			Vector3 v = vctPos;
			allPos.Add( v );                            //先向位置列表里增加当前位置
			vctPos += vTempStep;                        //求新的位置
			// Example, bevel with start x 0, step x 1 and z 2, track width 1.5: x runs 0, 1, 0,
			// -1, 0. The step to 2 is undone, the opposite step is applied, and the two steps then
			// swap. z still rises by 2 for each coin.
			if ( vctPos.x > m_fMaxWidth ||              //边界检测,检测是否跑出车道之外，
				vctPos.x < m_fMinWidth ||
				vctPos.y > m_fMaxHeigh ||
				vctPos.y < m_fMinHeigh )
			{
				vctPos = vctPos - vTempStep + vTempWay;  //超出边界则改用反方向的步长
				Vector3 v3 = vTempStep;
				vTempStep = vTempWay;
				vTempWay = v3;
			}
		}
		#endregion

		#region 步骤3：返回金币位置链 
		return allPos;
		#endregion
	}
	/// <summary>
	/// Same walk as the ItemModel overload, fed from a LevelSituationModel.
	/// </summary>
	public List<Vector3> FuncPaveCoin(LevelSituationModel lSModel, bool isEditor = false)
	{
		GetData(lSModel, isEditor);

		#region 步骤1：金币铺设的检测
		List<Vector3> allPos = new List<Vector3>();
		allPos.Clear();

		if (m_nNumber == 0)						//检测 
		{
			return allPos;
		}
		#endregion

		#region 步骤2：开始进行铺设
		Vector3 vStepX = Vector3.zero;
		Vector3 vStepH = Vector3.zero;
		Vector3 vctPos = m_vctStart;
		switch (m_sType)
		{
			case "line":
				vStepX = new Vector3(0, 0, m_vctStep.z);        //三个参数的初始化
				vStepH = new Vector3(0, 0, m_vctStep.z);
				break;
			case "bevel":
				vStepX = new Vector3(m_vctStep.x, 0, m_vctStep.z);
				vStepH = new Vector3(-m_vctStep.x, 0, m_vctStep.z);
				break;
			case "circle":
				vStepX = new Vector3(0, m_vctStep.y, m_vctStep.z);
				vStepH = new Vector3(0, -m_vctStep.y, m_vctStep.z);
				break;
		}

		Vector3 vTempStep = vStepX;
		Vector3 vTempWay = vStepH;
		for (int i = 0; i < m_nNumber; i++)
		{
			Vector3 v = vctPos;
			allPos.Add(v);                            //先向位置列表里增加当前位置
			vctPos += vTempStep;                        //求新的位置
			if (vctPos.x > m_fMaxWidth ||              //边界检测,检测是否跑出车道之外，
				vctPos.x < m_fMinWidth ||
				vctPos.y > m_fMaxHeigh ||
				vctPos.y < m_fMinHeigh)
			{
				vctPos = vctPos - vTempStep + vTempWay;  //超出边界则改用反方向的步长
				Vector3 v3 = vTempStep;
				vTempStep = vTempWay;
				vTempWay = v3;
			}
		}
		#endregion

		#region 步骤3：返回金币位置链 
		return allPos;
		#endregion
	}

}
