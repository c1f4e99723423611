using UnityEngine;

public class BombFxOffline : BombFx
{
    public int indexCell { get; set; }
    public bool isCheckSpawnFX { get; set; }
    private float timeSpawnOtherFX = 0.3f;

    protected override void Update()
    {
        // After the first 0.3 s of the explosion effect, clear this cell's explosion mark once.
        if (timeRunParticleSystem > timeSpawnOtherFX && !isCheckSpawnFX)// khi spawn xong bomb va fx dau tien
        {
            // Only clears a nonzero mark; isCheckSpawnFX is set then and stops further checks.
            if (MainManage.instance.arrExploision[indexCell] != 0)// co bomb moi spawn * do vao thoi diem co bomb se an fx loi roi
            {
                MainManage.instance.arrExploision[indexCell] = 0;
                isCheckSpawnFX = true;
            }
        }
        // Base handles timing and despawn, so the check runs before the timer may reset.
        base.Update();
    }

    protected override void Despawn()
    {
        base.Despawn();
    }

}
