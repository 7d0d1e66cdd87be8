/// <summary>
/// Queue that hands back the item of lowest priority first.
/// </summary>
public class PriorityQueue<T> {

	private System.Collections.Generic.PriorityQueue<T, int> queue = new System.Collections.Generic.PriorityQueue<T, int>();

	public void Add(T item, int priority) {
		queue.Enqueue(item, priority);
	}

	public bool hasNext() {
		return queue.Count > 0;
	}

	public T removeTop() {
		return queue.Dequeue();
	}
}
