/*
 * Base of attacks made from where the unit stands (no dash, no projectile).
 */
public class RangeAttack : Attack
{
}
