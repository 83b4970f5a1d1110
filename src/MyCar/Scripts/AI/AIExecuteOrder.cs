/*MyAI当前执行的指令*/
public enum AIExecuteOrder {
	None,
	Hide,		//躲避
	GetGoods,	//抢道具
	Overtake,	//超车
	TurnRoad,	//变道
	AddSpeed	//加速
}
