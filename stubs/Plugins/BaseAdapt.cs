// Stand-in for the BaseAdapt list plugin (BaseAdapt.BaseAdapter): a list adapter on a UI object
// that makes one item view per data item from its item template, lays the views out in a column
// under itself, and hands each view with its data item and position to the callback, which fills it.
// The views are made one a frame in a coroutine run on CoroutineFactory (src/MoreApp.cs sets it).
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace BaseAdapt
{
    public enum AdapterReloadType { Clear }

    public class BaseAdapter : MonoBehaviour
    {
        /// <summary>Runs the adapters' loading coroutines (item objects may not be able to).</summary>
        public static MonoBehaviour CoroutineFactory;
        static BaseAdapter() { Engine.ResetSubsystems += () => CoroutineFactory = null; }

        /// <summary>Fills a view: the view, its data item, its position in the list.</summary>
        public Action<GameObject, object, int> callback;
        /// <summary>The item view to copy (set by the scene); without one, the adapter's first child is the template.</summary>
        public GameObject itemTemplate;

        readonly List<GameObject> views = new List<GameObject>();
        readonly List<object> items = new List<object>();
        Coroutine loading;
        MonoBehaviour loadingOn;

        /// <summary>Shows the data: Clear drops the views and items shown before (disposing the
        /// items that are IDisposable), then the new views are made.</summary>
        public void Init<T>(List<T> data, AdapterReloadType reloadType = AdapterReloadType.Clear)
        {
            if (reloadType == AdapterReloadType.Clear) Clear();
            int first = items.Count;
            foreach (var d in data) items.Add(d);
            var routine = Load(first);
            var runner = CoroutineFactory != null && CoroutineFactory.isActiveAndEnabled ? CoroutineFactory : isActiveAndEnabled ? this : null;
            if (runner == null) { while (routine.MoveNext()) { } return; }
            loadingOn = runner;
            loading = runner.StartCoroutine(routine);
        }

        void Clear()
        {
            if (loading != null && loadingOn != null) loadingOn.StopCoroutine(loading);
            loading = null;
            foreach (var v in views) if (v != null) Destroy(v);
            views.Clear();
            foreach (var item in items) (item as IDisposable)?.Dispose();
            items.Clear();
        }

        IEnumerator Load(int first)
        {
            var template = Template();
            if (template == null) { Debug.LogError("BaseAdapter " + name + " has no item template"); yield break; }
            for (int pos = first; pos < items.Count; pos++)
            {
                yield return null;
                if (this == null) yield break;
                var view = Instantiate(template, transform);
                view.name = template.name + "_" + pos;
                view.SetActive(true);
                views.Add(view);
                Layout();
                callback?.Invoke(view, items[pos], pos);
            }
            loading = null;
        }

        GameObject Template()
        {
            if (itemTemplate == null && transform.childCount > 0) itemTemplate = transform.GetChild(0).gameObject;
            // A template inside the list is kept hidden.
            if (itemTemplate != null && itemTemplate.transform.parent == transform) itemTemplate.SetActive(false);
            return itemTemplate;
        }

        /// <summary>A column from the adapter's top, spaced by its VerticalLayoutGroup; the adapter
        /// grows to hold its views (as a content size fitter would), keeping its top edge.</summary>
        void Layout()
        {
            if (!(transform is RectTransform list)) return;
            var layout = GetComponent<VerticalLayoutGroup>();
            float spacing = layout != null ? layout.spacing : 0f;
            float needed = 0f;
            foreach (var v in views) if (v.transform is RectTransform r) needed += r.sizeDelta.y;
            needed += Mathf.Max(0, views.Count - 1) * spacing;
            if (needed > list.sizeDelta.y)
            {
                float top = list.anchoredPosition.y + (1f - list.pivot.y) * list.sizeDelta.y;
                list.sizeDelta = new Vector2(list.sizeDelta.x, needed);
                list.anchoredPosition = new Vector2(list.anchoredPosition.x, top - (1f - list.pivot.y) * needed);
            }
            float y = (1f - list.pivot.y) * list.sizeDelta.y;
            foreach (var v in views)
            {
                if (!(v.transform is RectTransform r)) continue;
                r.anchoredPosition = new Vector2(0f, y - (1f - r.pivot.y) * r.sizeDelta.y);
                y -= r.sizeDelta.y + spacing;
            }
        }

        void OnDestroy()
        {
            foreach (var item in items) (item as IDisposable)?.Dispose();
        }
    }
}
