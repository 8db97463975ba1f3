/*
 * Creates child GameObjects from a template under a parent, either at once or spread over frames.
 * The Add overloads build an item immediately through CreateItem, while the AddAsyn overloads
 * queue an AsynTaskData that Update drains in batches. Each created item is activated, appended to
 * itemList and passed once to its callback. The template and parent are read when a task is
 * queued, so later changes to them don't affect tasks already waiting. GetPoolItem and
 * GetPoolItemAsyn reuse the itemList entry at an index before creating a new one.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using System.Collections;

public class ItemAsynCreater : MonoBehaviour
{
	private GameObject _parent;

	public GameObject parent
	{
		get
		{
			// Falls back to this component's own GameObject when no parent was set, so items
			// become its children.
			if (_parent == null) return gameObject;
			return _parent;
		}
		set { _parent = value; }
	}

	private GameObject _itemTemplete;

	public GameObject itemTemplete
	{
		get { return _itemTemplete; }
		set
		{
			_itemTemplete = value;
			if (_itemTemplete != null)
			{
				// The template is kept inactive; CreateItem activates each created child instead.
				_itemTemplete.SetActive(false);
			}
		}
	}

	public List<GameObject> itemList = new List<GameObject>();
	public int interval = 1;
	public int asynCount = 1;
	/// <summary>
	/// Counts frames between batches in Update and is reset to 1 after each batch.
	/// </summary>
	private int frame = 1;
	private Queue<AsynTaskData> itemQueue = new Queue<AsynTaskData>();

	void Awake()
	{
	}

	/// <summary>
	/// 异步生成列表
	/// </summary>
	/// <param name="onComplete">生成异步完成时回调，type存放对应的数据，UITweener为创建的对象组件</param>
	/// <typeparam name="T"></typeparam>
	public virtual void AddAsyn<T>(Action<T> onComplete) where T : Component
	{
		AddAsyn(e =>
		{  
			// The callback gets the item's T component, added when the item lacks one.
			onComplete(e.AddMissingComponent<T>());
		});
	}

	//添加指定数据并回调
	public virtual void AddAsyn<T>(Action<T, object> onComplete, object data = null) where T : Component
	{
		AddAsyn(e =>
		{
			onComplete(e.AddMissingComponent<T>(), data);
		});
	}

	protected void AddAsyn(Action<GameObject> onComplete)
	{
		AsynTaskData task = new AsynTaskData();
		task.itemTemplate = itemTemplete;
		task.parent = parent;
		task.createComplete = onComplete;
		itemQueue.Enqueue(task);
	}


	/// <summary>
	/// 同步生成列表
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public virtual T Add<T>() where T : Component
	{
		// A null callback leaves createComplete unset, so CreateItem skips it.
		var go= Add(null);
		return go.AddMissingComponent<T>();
	}

	public virtual void Add<T>(Action<T> onComplete) where T : Component
	{
		Add(e =>
		{
			onComplete(e.AddMissingComponent<T>());
		});
	}

	//添加指定数据并回调
	public virtual void Add<T>(Action<T, object> onComplete, object data = null) where T : Component
	{
		Add(e =>
		{
			onComplete(e.AddMissingComponent<T>(), data);
		});
	}

	protected GameObject Add(Action<GameObject> onComplete)
	{
		AsynTaskData task = new AsynTaskData();
		task.itemTemplate = itemTemplete;
		task.parent = parent;
		task.createComplete = onComplete;
		return CreateItem(task);
	}
	/// <summary>
	/// 生成控件
	/// </summary>
	/// <param name="task"></param>
	protected GameObject CreateItem(AsynTaskData task)
	{

		// A queued task's parent may compare null by the time Update runs it, for example if it
		// was destroyed while waiting.
		if (task.parent == null)
		{
			task.parent = gameObject;
		}
		GameObject go = task.parent.AddChild(task.itemTemplate);
		go.SetActive(true);
		itemList.Add(go);
		if (task.createComplete != null)
		{
			task.createComplete(go);
			// The callback is dropped after its one call.
			task.createComplete = null;
		}
		return go;
	}

	void Update()
	{
		if (itemQueue.Count == 0)
			return;
		
		// Example with interval 3: frame 1 and frame 2 only advance the counter, and on frame 3 a
		// batch is created and the counter returns to 1. So a batch is made every third frame. The
		// counter only advances while the queue is non-empty.
		if (frame %  interval != 0)
		{
			frame++;
			return;
		}
		frame = 1;
		// Example: asynCount 2 and 5 queued tasks give batches of 2, 2 and 1.
		int createCount = Math.Min(asynCount, itemQueue.Count);
		while (--createCount > -1)
		{
			AsynTaskData task = itemQueue.Dequeue();
			CreateItem(task);
		}
	}

	/// <summary>
	/// 设置item列表隐藏或者显示
	/// </summary>
	/// <param name="active"></param>
	public void SetItemListActive(bool active)
	{
		foreach (GameObject item in itemList)
		{
			item.SetActive(active);
		}
	}

	private bool hasInitGrid = false;
	private UIGrid _grid;

	public T GetPoolItem<T>(int index) where T : Component
	{
		T boxItem;
		// An index already in itemList reuses that item; otherwise Add<T> creates one
		// synchronously and appends it to the end of the list.
		if (itemList.Count > index)
		{
			boxItem = itemList[index].GetComponent<T>();
		}
		else
		{
			boxItem = Add<T>();
		}
		boxItem.gameObject.SetActive(true);
		return boxItem;
	}

	public void GetPoolItemAsyn<T>(int index, Action<T> onComplete) where T : Component
	{
		if (itemList.Count > index)
		{
			var boxItem = itemList[index].GetComponent<T>();
			boxItem.gameObject.SetActive(true);
			onComplete(boxItem);
		}
		else
		{
			// Here the item is only queued, so onComplete runs in a later Update.
			AddAsyn<T>(e =>
			{
				e.gameObject.SetActive(true);
				onComplete(e);
			});
		}
	}

	/// <summary>
	/// 重排列表
	/// </summary>
	public void Reposition()
	{
		if (grid != null)
		{
			grid.Reposition();
		}
	}

	public UIGrid grid
	{
		get
		{
			// The flag caches the lookup even when no UIGrid is found, so GetComponent runs only
			// once.
			if (!hasInitGrid)
			{
				_grid = GetComponent<UIGrid>();
				hasInitGrid = true;
			}
			return _grid;
		}
	}
}

public class AsynTaskData
{
	public GameObject parent;
	public GameObject itemTemplate;
	public Action<GameObject> createComplete;
}
