// Skeleton: behaviour pending (issue 5).
public class PassiveHealthRegen : Passive
{
}
