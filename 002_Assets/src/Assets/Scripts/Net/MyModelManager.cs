using System.Collections.Generic;

/// <summary>
/// 模型队列: runs each queued model's Update on the main thread, once a frame, until it returns false.
/// </summary>
public class MyModelManager : mySingleton<MyModelManager>
{
    List<model.Model> _models = new List<model.Model>();

    /// <summary>Queues a model; with bWait false (a model added from another model's Update) its first Update runs at once.</summary>
    public void AddModel(model.Model model, bool bWait = true)
    {
        MySystemManager.Instance.UpdateSignal.Connect(UpdateModels);
        // With bWait false, a model whose first Update returns false is never queued.
        if (!bWait && !model.Update())
            return;
        _models.Add(model);
    }

    void UpdateModels(params object[] parameters)
    {
        // A copy is walked, so models that an Update adds or removes leave this pass alone. New
        // ones first run next frame.
        foreach (model.Model model in _models.ToArray())
        {
            bool keep = false;
            try
            {
                keep = model.Update();
            }
            finally
            {
                // This is in finally, so a model whose Update throws is also removed before the
                // exception goes on.
                if (!keep)
                    _models.Remove(model);
            }
        }
    }
}
