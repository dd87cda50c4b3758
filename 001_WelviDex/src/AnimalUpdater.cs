/*
 * Spreads Animal updates across frames. Each Update calls DoUpdate on at most ten animals,
 * continuing round-robin from where the previous frame stopped. Entries that compare equal to null
 * are removed as they are reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimalUpdater : Singleton<AnimalUpdater>
{
    private List<Animal> animals;
    private int currentIndex;

    protected override void Awake()
    {
        base.Awake();

        this.animals = new List<Animal>();
        this.currentIndex = 0;
    }

    public void Add(Animal animal)
    {
        this.animals.Add(animal);
    }

    public void Remove(Animal animal)
    {
        this.animals.Remove(animal);
    }

    public void Update()
    {
        if(this.animals.Count > 0)
        {
            // Example: with 25 animals and currentIndex 20, this frame updates 20 to 24 and then 0
            // to 4, and the next frame starts at 5.
            int toUpdate = Mathf.Min(10, this.animals.Count);
            ClampIndex();
            while(toUpdate > 0)
            {
                if(this.animals.Count == 0)
                {
                    break;
                }

                var current = this.animals[currentIndex];
                if(current == null)
                {
                    // A removal does not count toward the ten, and ClampIndex wraps the index if
                    // it now points past the end.
                    this.animals.RemoveAt(currentIndex);
                    ClampIndex();
                }
                else
                {
                    current.DoUpdate();
                    currentIndex++;
                    ClampIndex();
                    toUpdate--;
                }
            }
        }
    }

    private void ClampIndex()
    {
        if(this.animals.Count == 0)
        {
            currentIndex = 0;
        }
        else
        {
            currentIndex = currentIndex % animals.Count;
        }
    }
}
