// Stand-in for the A* pathfinding plug-in (a small working replacement): each frame AILerp moves
// straight toward its AIDestinationSetter's target at `speed` units a second.
using UnityEngine;

namespace Pathfinding
{
    /// <summary>
    /// Unlike the plug-in's AIDestinationSetter, which passes its target to the AI as the
    /// destination each frame, this stub only holds target for AILerp to read.
    /// </summary>
    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;
    }

    public class AILerp : MonoBehaviour
    {
        public float speed = 3;
        private AIDestinationSetter setter;

        protected virtual void Awake()
        {
            setter = GetComponent<AIDestinationSetter>();
        }

        protected virtual void Update()
        {
            if (setter == null || setter.target == null)
                return;
            Vector3 start = transform.position;
            Vector3 end = setter.target.position;
            end.z = start.z;
            if (start == end)
                return;
            OnMove();
            Vector3 next = Vector3.MoveTowards(start, end, speed * Time.deltaTime);
            FinalizeMovementUpdate(start, next);
            if (next == end)
                OnTargetReached();
        }

        public virtual void OnMove() { }

        public virtual void OnTargetReached() { }

        public virtual void FinalizeMovementUpdate(Vector3 startPos, Vector3 endPos)
        {
            transform.position = endPos;
        }
    }
}

namespace Pathfinding.RVO { }
