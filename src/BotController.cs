/*
 * Runs a pursuit bot that steers its NavMeshAgent at the player every frame and takes health from
 * the player's Player whenever it has waited attackDelay and is within attackDistance. Its own
 * Update handles its death: it adds to the player's kill count and to the aggression count, leaves
 * the auto-aim list and destroys itself. Awake and OnDestroy keep GameController.botNum equal to
 * the number of bots alive.
 */
using UnityEngine;

/// <summary>
/// Pursuit bot: chases the player, hurts him at close range, and dies at health 0, which counts as
/// a kill and as aggression.
/// </summary>
public class BotController : MonoBehaviour
{
    public float attackDistance = 2f;
    public float attackDelay = 1f;
    public int damage = 40;
    private float _t;
    private NavMeshAgent agent;
    private Player player;
    private PlayerController pc;
    private GameController gc;

    void Awake()
    {
        gc = FindObjectOfType<GameController>();
        // MakeBot compares this count with botMax, and OnDestroy takes it back off.
        gc.botNum++;
    }

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        player = GetComponent<Player>();
        pc = FindObjectOfType<PlayerController>();
    }

    void Update()
    {
        if (player.health <= 0)
        {
            // This returns straight after Destroy, so it runs on one frame only.
            pc.mission_Kills++;
            Control.GameController.aggression++;
            if (FindObjectOfType<aim>())
            {
                FindObjectOfType<aim>().RemoveObj(gameObject);
            }
            Destroy(gameObject);
            return;
        }
        agent.SetDestination(pc.transform.position);
        _t += Time.deltaTime;
        // _t keeps growing while the player is out of reach, so the bot strikes as soon as it gets
        // close. With attackDelay 1 and damage 40, health goes 100, 60, 20, -20 over three seconds
        // in range.
        if (_t >= attackDelay && Vector3.Distance(transform.position, pc.transform.position) < attackDistance)
        {
            _t = 0;
            pc.player.health -= damage;
        }
    }

    void OnDestroy()
    {
        gc.botNum--;
    }
}
