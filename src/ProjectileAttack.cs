/*
 * Base of attacks that fire projectilePrefab at the target.
 */
public class ProjectileAttack : Attack
{
}
