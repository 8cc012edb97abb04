using UnityEngine;

/// <summary>
/// Every member is empty, so attaching this component changes nothing.
/// </summary>
[System.Serializable]
public class LearntoFly:  MonoBehaviour {
	
	public LearntoFly () {}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public void  Start (){

	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void  Update (){
		
	}
	
	public void Main() {
	}
}
