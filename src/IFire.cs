/// <summary>
/// A burnable object: takes fire damage and has a renewable fire resistance.
/// </summary>
public interface IFire
{
	float MaxFireResistance { get; }
	float FireResistance { get; set; }
	void DealFireDamage(float damage);
	void RenewFireResistance();
}
