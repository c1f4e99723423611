using UnityEngine;

/// <summary>
/// A bomb in a PVP match. The server decides where it goes and when it explodes; this only shows
/// it: rockets and pushed bombs slide on at the server's speed until the server gives their new
/// place, and the cell they sit on stays -9 in the map. DesSpawn sends it back to its pool.
/// </summary>
public class BombOnline : MonoBehaviour
{
    public bool isInit;
    public Transform m_trans;
    public GameObject m_gameObj;
    public int indexInArrHashMap;
    public TYPE_BOMB_SERVER typeBomb;
    public int indexCell;
    public int idPlayerPlaceBomb;

    private MapOnlineController mapController;
    private bool isMove;
    private Vector3 dirMove;
    private float speedMove;

    public void Init(MapOnlineController mapController)
    {
        isInit = true;
        m_trans = transform;
        m_gameObj = gameObject;
        this.mapController = mapController;
    }

    private void OnEnable()
    {
        isMove = false;
    }

    /// <summary>
    /// dir is a Dir_Define code, speed in units per second.
    /// </summary>
    public void StartBombRocket(int dir, float speed)
    {
        StartMove(dir, speed);
    }

    public void StartMovePushBomb(DataPushBombPVP data)
    {
        SetPosition(data.posX, data.posY);
        StartMove(data.dir, data.speed);
    }

    public void ReceivePosBomb(DataUpdatePosBomb data)
    {
        SetPosition(data.posX, data.posY);
        isMove = data.isMove;
    }

    private void StartMove(int dir, float speed)
    {
        switch (dir)
        {
            case Dir_Define.UP:
                dirMove = Vector3.forward;
                break;
            case Dir_Define.DOWN:
                dirMove = Vector3.back;
                break;
            case Dir_Define.RIGHT:
                dirMove = Vector3.right;
                break;
            default:
                dirMove = Vector3.left;
                break;
        }
        speedMove = speed;
        isMove = true;
    }

    // The server's y is the board's z.
    private void SetPosition(float x, float z)
    {
        Vector3 pos = m_trans.position;
        pos.x = x;
        pos.z = z;
        m_trans.position = pos;
        UpdateCell();
    }

    private void Update()
    {
        if (isMove)
        {
            m_trans.position += dirMove * speedMove * Time.deltaTime;
            UpdateCell();
        }
    }

    // Keeps the -9 mark on the cell under the bomb.
    private void UpdateCell()
    {
        int cell = mapController.GetIndexCell(m_trans.position);
        if (cell == indexCell || cell < 0 || cell >= mapController.listNoteMap.Length)
        {
            return;
        }
        if (mapController.listNoteMap[indexCell].value == -9)
        {
            mapController.listNoteMap[indexCell].value = 0;
        }
        indexCell = cell;
        mapController.listNoteMap[indexCell].value = -9;
    }

    public void DesSpawn()
    {
        isMove = false;
        PoolController pool = MainManage.instance.poolManager;
        switch (typeBomb)
        {
            case TYPE_BOMB_SERVER.TIMER:
                pool.bombTimer.Store(m_gameObj);
                break;
            case TYPE_BOMB_SERVER.ROCKET:
                pool.bombRocket.Store(m_gameObj);
                break;
            default:
                pool.bombObjs[indexInArrHashMap].Store(m_gameObj);
                break;
        }
        m_gameObj.SetActive(false);
    }
}
