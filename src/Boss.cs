/*
 * Boss monster of a hundred-floor block. bossKey names it in the save (met bosses, artifacts).
 */
public class Boss : Monster
{
	public string bossKey;
}
