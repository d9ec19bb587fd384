// What Unity does with the pointer each frame: OnMouse* messages to the topmost collider under it
// (3D or 2D, through every live camera), and the EventSystem's pointer events to the UI.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
    public static class PointerEvents
    {
        static GameObject mouseDownOn, hoverOn;
        static GameObject uiPress, uiDrag, uiHover;
        static bool eligibleForClick, dragging;
        static Vector2 pressPos;

        static PointerEvents()
        {
            Engine.ResetSubsystems += () => { mouseDownOn = hoverOn = uiPress = uiDrag = uiHover = null; dragging = false; };
        }

        /// <summary>The topmost collider's object under a screen point, as OnMouse* sees it.</summary>
        public static GameObject ColliderAt(Vector2 screen)
        {
            var cams = new List<Camera>(Camera.all);
            cams.RemoveAll(c => c.destroyed || !c.isActiveAndEnabled || c.targetTexture != null);
            cams.Sort((a, b) => b.depth.CompareTo(a.depth));
            foreach (var cam in cams)
            {
                var world = cam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0));
                GameObject best = null; float bestZ = float.PositiveInfinity;
                foreach (var c in PhysicsWorld.colliders3D)
                {
                    if (!c.Live || !c.gameObject.live || c.gameObject.layer == 2) continue;
                    var b = c.bounds;
                    // 3D colliders are hit by their axis-aligned bounds at the point under the
                    // cursor, not by a ray tested against their shape as Unity's physics raycast
                    // does.
                    if (world.x < b.min.x || world.x > b.max.x || world.y < b.min.y || world.y > b.max.y) continue;
                    if (b.min.z < cam.transform.position.z) continue;
                    if (b.min.z <= bestZ) { bestZ = b.min.z; best = c.gameObject; }
                }
                foreach (var c in PhysicsWorld.colliders2D)
                {
                    if (!c.Live || !c.gameObject.live || c.gameObject.layer == 2) continue;
                    if (!c.OverlapPoint(world)) continue;
                    float z = c.transform.position.z;
                    if (z < cam.transform.position.z) continue;
                    if (z <= bestZ) { bestZ = z; best = c.gameObject; }
                }
                if (best != null) return best;
            }
            return null;
        }

        static T Handler<T>(GameObject go) where T : class
        {
            for (var t = go?.transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components)
                    if (c is T h && c is Behaviour b && b.isActiveAndEnabled) return h;
            return null;
        }
        static GameObject ObjectOf(object handler) => (handler as Component)?.gameObject;

        internal static void Process()
        {
            Vector2 pos = Input.mousePosition;
            // UI events follow only the left button here, while Unity's input module also sends
            // them for the right and middle buttons.
            bool pressed = Input.GetMouseButtonDown(0), released = Input.GetMouseButtonUp(0), held = Input.GetMouseButton(0);

            // OnMouse* to colliders.
            var hit = ColliderAt(pos);
            // OnMouseOver is never sent, where Unity sends it each frame the pointer stays on a
            // collider.
            if (hit != hoverOn)
            {
                if (hoverOn != null && !hoverOn.destroyed) Engine.SendMessage(hoverOn, "OnMouseExit");
                if (hit != null) Engine.SendMessage(hit, "OnMouseEnter");
                hoverOn = hit;
            }
            if (pressed)
            {
                mouseDownOn = hit;
                if (hit != null) Engine.SendMessage(hit, "OnMouseDown");
            }
            // As SendMessage, none reach an object deactivated since it was pressed.
            else if (held && mouseDownOn != null && !mouseDownOn.destroyed && mouseDownOn.activeInHierarchy)
                Engine.SendMessage(mouseDownOn, "OnMouseDrag");
            if (released && mouseDownOn != null)
            {
                var down = mouseDownOn;
                mouseDownOn = null;
                if (!down.destroyed && down.activeInHierarchy)
                {
                    Engine.SendMessage(down, "OnMouseUp");
                    if (hit == down) Engine.SendMessage(down, "OnMouseUpAsButton");
                }
            }

            // The EventSystem's pointer events to the UI.
            var es = EventSystem.current;
            if (es == null) return;
            var hits = UIHits.At(pos);
            var top = hits.Count > 0 ? hits[0].gameObject : null;
            var data = new PointerEventData(es) { position = pos, delta = InputStateDelta(), pressPosition = pressPos, pointerCurrentRaycast = top };
            var enter = Handler<IPointerEnterHandler>(top);
            if (ObjectOf(enter) != uiHover)
            {
                if (uiHover != null && !uiHover.destroyed) (Handler<IPointerExitHandler>(uiHover))?.OnPointerExit(data);
                enter?.OnPointerEnter(data);
                uiHover = ObjectOf(enter);
            }
            if (pressed)
            {
                pressPos = pos;
                data.pressPosition = pos;
                var downH = Handler<IPointerDownHandler>(top);
                Engine.Call(() => downH?.OnPointerDown(data));
                uiPress = ObjectOf(downH) ?? ObjectOf(Handler<IPointerClickHandler>(top));
                uiDrag = ObjectOf(Handler<IDragHandler>(top));
                eligibleForClick = true;
                dragging = false;
            }
            else if (held && uiDrag != null && !uiDrag.destroyed)
            {
                if (!dragging && (pos - pressPos).sqrMagnitude >= 100f)
                {
                    dragging = true;
                    eligibleForClick = false;
                    var begin = Handler<IBeginDragHandler>(uiDrag);
                    Engine.Call(() => begin?.OnBeginDrag(data));
                }
                if (dragging && data.delta.sqrMagnitude > 0)
                {
                    var dragH = Handler<IDragHandler>(uiDrag);
                    Engine.Call(() => dragH?.OnDrag(data));
                }
            }
            if (released)
            {
                if (uiPress != null && !uiPress.destroyed)
                {
                    var upH = Handler<IPointerUpHandler>(uiPress);
                    Engine.Call(() => upH?.OnPointerUp(data));
                    var click = Handler<IPointerClickHandler>(top);
                    if (eligibleForClick && click != null && ObjectOf(click) == uiPress) Engine.Call(() => click.OnPointerClick(data));
                }
                // No OnDrop or OnInitializePotentialDrag is ever sent, unlike Unity's input
                // module.
                if (dragging && uiDrag != null && !uiDrag.destroyed)
                {
                    var end = Handler<IEndDragHandler>(uiDrag);
                    Engine.Call(() => end?.OnEndDrag(data));
                }
                uiPress = uiDrag = null;
                dragging = false;
            }
        }

        static Vector2 InputStateDelta() => InputState.delta;
    }
}
