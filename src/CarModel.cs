/// <summary>
/// Plain data record for one car: its name and stats, all held as strings, plus whether the car is
/// unlocked.
/// </summary>
public class CarModel
{
	public string carName = string.Empty;

	public string life = string.Empty;
	public string aSpeed = string.Empty;
	public string maxSpeed = string.Empty;
	public string control = string.Empty;
	public string price = string.Empty;
	public string dMaxSpeed = string.Empty;
	public string oilCost = string.Empty;

	public bool unLock;
}
