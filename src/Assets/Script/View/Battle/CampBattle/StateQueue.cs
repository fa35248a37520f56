/*
 * Fixed-size circular queue of recent items: front sits one slot before the oldest item and rear
 * on the newest, both -1 when empty, so it holds at most MAX_SIZE - 1 items and a full queue drops
 * its oldest on insert.
 */
using UnityEngine;

public class StateQueue<T> : MonoBehaviour {
    private T[] data;    
    public int MAX_SIZE = 20;
    private int front;
    private int rear;

    public StateQueue(int size)
    {
        data = new T[size];
        MAX_SIZE = size;
        front = rear = -1;
    }

    public int Count() 
    {
        if(rear > front)
        {
            return rear - front;
        }
        else
        {
            // Wrapped case: size 3, front 2, rear 0 gives (0 - 2 + 3) % 3 = 1.
            return (rear - front + MAX_SIZE) % MAX_SIZE;
        }
    }

    public void resetQueue()
    {
        front = rear = -1;
    }

    public bool isEmpty()
    {
        return front == rear;
    }

    public bool isFull()
    {
        if (front == -1) return (rear + 1) % MAX_SIZE == MAX_SIZE - 1;
        return (rear + 1) % MAX_SIZE == front;
    }

    public void InQueue(T item)
    {
        if (isFull())
        {
            OutQueue();
        }
        if (rear == MAX_SIZE - 1)
        {
            rear = 0;
        }
        else
        {
            ++rear;
        }

        data[rear] = item;
    }

    public T OutQueue()
    {
        if (isEmpty())
        {
            // An empty queue yields default(T) and leaves front unchanged.
            return default(T);
        }
        if (front == MAX_SIZE - 1)
        {
            front = 0;
        }
        else
        {
            ++front;
        }
        return data[front];
    }
}
