/// <summary>
/// Carries two string identifiers of a copilot, strCopilotID and strCopilotPk.
/// </summary>
public class CCFireCopilot
{
	public string			strCopilotID;
	public string			strCopilotPk;
}
