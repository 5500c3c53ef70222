/// <summary>
/// Plain holder for one level's coin, burger and enemy counts and its formatted time text.
/// </summary>
public class LevelStats
{
	public int coinAmount;
	public int burgerAmount;
	public int enemyAmount;
	public string timeAmount;

	public LevelStats(int coin, int burger, int enemy, string time, LevelInfo currentLevelInfo)
	{
		coinAmount = coin;
		burgerAmount = burger;
		enemyAmount = enemy;
		timeAmount = time;
	}
}
