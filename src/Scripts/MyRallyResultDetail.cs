/*一局比赛的结算明细（MyGame结束时填写，发送成绩和显示结算界面时使用）*/
public class MyRallyResultDetail {
	public int dis;				//行驶距离
	public int disS;			//距离得分
	public int getGold;			//本局获得金币
	public int getGoldS;		//金币得分
	public int totalGold;		//用户原有金币
	public int getGem;			//本局获得钻石
	public int getGift;			//本局获得礼盒
	public int getJingyan;		//本局获得经验
	public int totalJingyan;	//用户原有经验
	public int hitCars;			//撞毁车辆数
	public int hitCarsS;		//撞车得分
	public int totalScore;		//总分
	public int topScore;		//最高分
	public float useTime;		//用时
}
