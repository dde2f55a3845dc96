using UnityEngine;
using System.Collections;

public static class TargetMover
{
    public static Vector3 Left = Vector3.zero;
    public static Vector3 Center = Vector3.zero;
    public static Vector3 Right = Vector3.zero;
}
public class Controller : MonoBehaviour {

    public static Controller Ctr;
    public _Jumper jump;
    public Animator _anim;
    public GameObject effect_Super,effect_Flag;
    public GameObject effect_Armor;
    public bool isArmor;
    public bool isSpuperGumpanyCount;
    int SpuperGumpanyCount;
    public bool isDead;
    public bool isCanJump = true;
    public bool isCanControllerGame = true;
    private DiractionMove CurrDirMove = DiractionMove.Center;
    TweenPosition _TP;
    mover move;
    public bool isCanJumpOK;
    int countGetmydear;
    
    // Use this for initialization
    void Start () {
        Ctr = this;     
    }
	
	// Update is called once per frame
	void Update () {
#if UNITY_ANDROID  || UNITY_IPHONE
#else
        if (isCanControllerGame)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                StartSuperGumpany();
            }
            if (Input.GetKeyDown(KeyCode.Q))
            {
                manager.mg.UI.click_Left();
            }
            if (Input.GetKeyDown(KeyCode.W))
            {
                manager.mg.UI.click_Center();
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                manager.mg.UI.click_Right();
            }
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            manager.mg.reborn();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            manager.mg.creMydear();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            manager.mg.BM.Move_Bg(0.5f);
        }      
        if (Input.GetKeyDown(KeyCode.Z))
        {
            manager.mg.UI.mission_checkFinishAll();
        }
#endif
    }

    void OnCollisionEnter2D(Collision2D coll) {
        Hit(coll.gameObject);
    }
    void OnTriggerEnter2D(Collider2D hit) {
        Hit(hit.gameObject);
    }
    void Hit(GameObject obj){
        if(obj.tag=="item"){
            obj.GetComponent<item>().Keep();

            effect_Flag.animation.Stop();
            effect_Flag.animation.Play("flag");
        }
    }
    public void StartArmor()
    {
        StopCoroutine("_Armor");
        StartCoroutine("_Armor");
    }
    IEnumerator _Armor()
    {
        effect_Armor.SetActive(true);
        isArmor = true;
        yield return new WaitForSeconds(_data_editor.ins_timeDef);
        isArmor = false;
        effect_Armor.SetActive(false);       
    }
    public void StartSuperGumpany()
    {
        if (manager.inited)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_SuperGumpany);
            isSpuperGumpanyCount = true;
            isCanControllerGame = false;

            _CharacterMove(DiractionMove.Center);
            SpuperGumpanyCount = _data_editor.ins_CountSuperJump;

            StartCoroutine(SuperGumpany());
        }
        else
        {
            DesSuper();
        }
    }
    IEnumerator SuperGumpany()
    {
        yield return new WaitForSeconds(0.2f);
        _CharacterMove(DiractionMove.Super);

        if (SpuperGumpanyCount > 0)
        {
            StartCoroutine(SuperGumpany());
            effect_Super.SetActive(true);
        }
        else
        {        
            DesSuper();
        }
        SpuperGumpanyCount--;
    }
    IEnumerator desDelaySuper()
    {
        _anim.SetInteger("super", 0);
        SpuperGumpanyCount = 0;
        StopCoroutine("desDelaySuper");
        StopCoroutine("SuperGumpany");
        effect_Super.SetActive(false);
        isCanControllerGame =true; 
        yield return new WaitForSeconds(1);
        isSpuperGumpanyCount = false; 
    
        
    }
    public void DesSuper()
    {
        StartCoroutine(desDelaySuper());
    }
//----------------------------------
//*DEAD
//----------------------------------
    public void DeadNow()
    {
        if (!isDead)
        {
            manager.mg._Effect(manager.mg.effect_dead, gameObject.transform.position);
            _anim.gameObject.GetComponent<TweenRotation>().enabled = true;

            if (Random.Range(0, 2) == 0)
            {
                Vector3 to = new Vector3(0, 0, -360);
                _anim.gameObject.GetComponent<TweenRotation>().to = to;
            }

            _anim.Play("dead", -1, 0);
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Dead);

            OpenPage_.op.GamePlay.SetActive(false);

            collider2D.enabled = false;
            gameObject.rigidbody2D.isKinematic = false;
            gameObject.rigidbody2D.gravityScale = 10;
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
            iTween.ShakeScale(gameObject, gameObject.transform.localScale*0.5f, 1);
            Vector3 targetpoint = transform.position;
            targetpoint.y += 1.2f;
            iTween.MoveTo(gameObject, targetpoint, 0.2f);


            manager.mg.UI.reborn_showpage();
            
            isDead = true;
            mission_.mission.CheckEvent();

        }
    }
//*****************************************************
//Character Move
//*****************************************************
    public void _CharacterMove(DiractionMove DirMove)
    {
        if (!isDead)
        {
            if(!isSpuperGumpanyCount)
            {
                Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Jump);
            }
            if (DirMove == DiractionMove.Super)
            {
                _anim.SetInteger("super", 1);
                _anim.Play("super", -1, 0);
            }
            else
            {
                int num = Random.Range(1,4);
                _anim.Play("jump" + num, -1, 0);
            }

            mission_.Event_Keeper(MISSION_Keeper.blockSum);
            mission_.Event_Keeper(MISSION_Keeper.blockSum_Safe);

            if (DirMove == DiractionMove.Center)
            {
                mission_.Event_Keeper(MISSION_Keeper.blockSumC);
                if (CurrDirMove== DirMove)
                {
                    mission_.Event_Keeper(MISSION_Keeper.blockSumC_Con);
                    mission_.Event_Keeper_DES(MISSION_Keeper.blockSum_Shuffle);
                }
                else
                {
                    mission_.Event_Keeper_DES(MISSION_Keeper.blockSumC_Con);
                    mission_.Event_Keeper(MISSION_Keeper.blockSum_Shuffle);                   
                }
               
            }
            if (DirMove == DiractionMove.Left)
            {
                mission_.Event_Keeper(MISSION_Keeper.blockSumL);
                if (CurrDirMove== DirMove)
                {
                    mission_.Event_Keeper(MISSION_Keeper.blockSumL_Con);
                    mission_.Event_Keeper_DES(MISSION_Keeper.blockSum_Shuffle);
                }
                else
                {
                    mission_.Event_Keeper_DES(MISSION_Keeper.blockSumL_Con);
                    mission_.Event_Keeper(MISSION_Keeper.blockSum_Shuffle);                   
                }
            }
            if (DirMove == DiractionMove.Right)
            {
                mission_.Event_Keeper(MISSION_Keeper.blockSumR);
                if (CurrDirMove== DirMove)
                {
                    mission_.Event_Keeper(MISSION_Keeper.blockSumR_Con);
                    mission_.Event_Keeper_DES(MISSION_Keeper.blockSum_Shuffle);
                }
                else
                {
                    mission_.Event_Keeper_DES(MISSION_Keeper.blockSumR_Con);
                    mission_.Event_Keeper(MISSION_Keeper.blockSum_Shuffle);                   
                }
            }

            Vector3 target = Vector3.zero;
            bool isSuper = DirMove == DiractionMove.Super;
            if (DirMove == DiractionMove.Super)
            {
                target = TargetMover.Center;
                DirMove = DiractionMove.Center;
            }
            if (DirMove == DiractionMove.Center)
            {
                target = TargetMover.Center;
            }
            if (DirMove == DiractionMove.Left)
            { 
                target = TargetMover.Left;
            }
            if (DirMove == DiractionMove.Right)
            {
                target = TargetMover.Right;
            }

            gameObject.GetComponent<CircleCollider2D>().enabled = false;
            jump.JumpTo(target);
            manager.mg._Effect(manager.mg.effect_jump, Ctr.gameObject.transform.position);

            float time = 2.5f;
            if (isSuper)
            {
                time = 0.1f;
            }

            manager.mg.NextState(time);
            CurrDirMove = DirMove;
        }
    }

    public void JumpFail(DiractionMove DirMove)
    {
        if (manager.inited)
        {
            Vector3 target = manager._StateList[manager.CountState].stateObj[(int)DirMove].gameObject.transform.position;
            gameObject.GetComponent<CircleCollider2D>().enabled = false;

            int num = Random.Range(1, 4);
            _anim.Play("jump" + num, -1, 0);

            jump.JumpTo(target);

            float time = 2.5f;
            manager.mg.NextState(time);
        }
        mission_.Event_Keeper(MISSION_Keeper.keepDropDead);

    }

    public void JumpFinish()
    {
        
        if (isCanJumpOK)
        {
            isCanJump = true;
            gameObject.GetComponent<CircleCollider2D>().enabled = true;
            getMyDearCalulate();
        }
        else
        {
            DeadNow();
        }

        mission_.Event_Keeper(MISSION_Keeper.nokeepitem);
        mission_.Event_Keeper(MISSION_Keeper.nokeepStar);
        mission_.Event_Keeper(MISSION_Keeper.nokeepitemSuper);
        mission_.Event_Keeper(MISSION_Keeper.nokeepitemDef);
         mission_.mission.CheckEvent();
    }
    void getMyDearCalulate()
    {
        countGetmydear++;
        if (countGetmydear == _data_confix.con_CountActiveMydearGen)
        {
            countGetmydear = 0;
            if (GameState_._random(_data_confix.con_ChangePerGenMyDear))
            {
                manager.mg.creMydear();
            }
        
        }
    }
//========================================================
//==========================
//AUTO CLICK BTM
//==========================
    public void  Left(){
        if (isCanControllerGame)
        {
            _CharacterMove(DiractionMove.Left);
        }
    }
    public void Center()
    {
        if (isCanControllerGame)
        {
            _CharacterMove(DiractionMove.Center);
        }
    }
    public void Right()
    {
        if (isCanControllerGame)
        {
            _CharacterMove(DiractionMove.Right);
        }
    }
}
