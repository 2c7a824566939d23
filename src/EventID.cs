/// <summary>
/// Event identifiers that playerController registers listeners for and posts through Observer.
/// </summary>
public enum EventID
{
    None = 0,
    OnReady = 1,
    OnFire = 2,
    OnPlayerDie = 3,
    OnEnemyDie = 4,
    OnBullet = 5,
    OnBulletEnemy = 6,
}
