/*
 * Abstract base whose subclasses must implement a protected Initialize step.
 */
using UnityEngine;

namespace H.Framework.Mediator
{
    public abstract class AbstractMediator
    {
        protected abstract void Initialize();
    }
}
