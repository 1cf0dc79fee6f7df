/*
 * Drives a wandering pedestrian bot on the NavMesh between objects tagged "ManPoint". Start picks
 * a random point and sets the agent's destination. Update re-targets on a fixed frame cycle or
 * when the bot gets near its point, and it sets walk or run speed from Control.status. Each
 * removal path decrements res_Man.botNum. Nothing runs while Control.Pause is set.
 */
using UnityEngine;

public class Ai_Man : MonoBehaviour
{
    public Res_Man res_Man;
    public int i;
    public float speedMove = 0.1f;
    NavMeshAgent controller;
    Animator animator;
    Animation anim;
    bool move;
    Vector3 target;
    public GameObject[] Point_Man;
    public Transform curr_point;
    public Control cc;
    private float targetDistance = 2.0f;
    private float lifeDistance = 80f;
    private void Start()
    {
        cc = Control.GameController;
        target = Vector3.zero;
        move = false;
        this.animator = base.GetComponent<Animator>();
        this.controller = base.GetComponent<NavMeshAgent>();
        speedMove = Random.Range(0.02f, 0.05f);
        targetDistance = 2.0f;
        lifeDistance = 80f;
        this.Point_Man = GameObject.FindGameObjectsWithTag("ManPoint");
        // Random.Range(int, int) excludes its upper bound, so the index falls in 0..Length-1; with
        // no "ManPoint" objects the array is empty and indexing it throws.
        curr_point = this.Point_Man[Random.Range(0, Point_Man.Length)].transform;
        if (this.controller.isOnNavMesh)
        {
            this.controller.SetDestination(curr_point.position);
        }
        animator.SetFloat("speed", 0.1f);
        // A bot spawned off the NavMesh cannot path. It gives back its count and asks res_Man for
        // a replacement before destroying itself.
        if(this.controller.isOnNavMesh == false)
        {
            this.res_Man.botNum--;
            this.res_Man.MakeBot();
            Destroy(this.gameObject);
        }
    }

    private void Update()
    {
        if (!cc.Pause)
        {
            // Any nonzero status makes every bot run at agent speed 5; at status 0 they walk at
            // 1.2.
            if (cc.status > 0)
            {
                this.animator.SetFloat("speed", 0.6f);
                this.controller.speed = 5;
            }
            else
            {
                animator.SetFloat("speed", 0.1f);
                this.controller.speed = 1.2f;
            }
            // This is true on frames 1, 1001, 2001 and so on, so each bot re-picks a destination
            // at least once every 1000 frames, even mid-route.
            if (Time.frameCount % 1000 == 1)
            {
                curr_point = this.Point_Man[Random.Range(0, Point_Man.Length)].transform;
                this.controller.SetDestination(curr_point.position);
            }
            // Within 2 units of the current point the bot picks a new random point, which may be
            // the same one.
            if (this.controller.remainingDistance < this.targetDistance)
            {
                curr_point = this.Point_Man[Random.Range(0, Point_Man.Length)].transform;
                this.controller.SetDestination(curr_point.position);
            }
            Vector3 offset = this.res_Man.transform.position - this.transform.position;
            float distance = offset.magnitude;
            // For example, a bot 81 units from res_Man is removed, its slot in res_Man.man is
            // cleared and the live count drops.
            if (distance > this.lifeDistance)
            {
                this.res_Man.man[this.i] = 0;
                this.res_Man.botNum--;
                Destroy(this.gameObject);
            }
        }
    }

}
