/*MyAI当前执行的指令*/
public enum AIExecuteOrder {
}
