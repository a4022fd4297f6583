// Stand-in for the payment SDK, a billing service that is not rebuilt. Compiled by the game project, since
// its callback names the game's PayStatus. Every payment answers unpaid (PayStatus.Fail); only a test's own
// call to SetAnswer makes it answer paid.
public class SDKManager
{
	public delegate void payCallBack(string key, PayStatus status, object data);

	static readonly SDKManager s_instance = new SDKManager();
	static PayStatus s_answer = PayStatus.Fail;

	public static SDKManager getInstance() { return s_instance; }

	/// <summary>For tests only.</summary>
	public static void SetAnswer(PayStatus answer) { s_answer = answer; }

	public void pay(string id, payCallBack callBack, object data) { callBack(id, s_answer, data); }
}
