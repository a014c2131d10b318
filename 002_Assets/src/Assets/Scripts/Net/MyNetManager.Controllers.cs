using System.Collections.Generic;

/// <summary>
/// The tower, task, to-do list, rank, robpit and skill controllers on MyNetManager, asked for the models of their replies like the others.
/// </summary>
public partial class MyNetManager
{
    /// <summary>
    /// These are created once with the manager, and the models call these same instances, for
    /// example towerController.GetTowerInfo.
    /// </summary>
    public control.TowerController towerController = new control.TowerController();
    public control.TaskController taskController = new control.TaskController();
    public control.TodolistController todolistController = new control.TodolistController();
    public control.RankInfoController rankInfoController = new control.RankInfoController();
    public control.RobpitController robpitController = new control.RobpitController();
    public control.SkillController skillController = new control.SkillController();

    /// <summary>
    /// These are appended after the ten controllers of Controllers(). Dispatch takes the first
    /// controller that returns a model, so earlier ones win for an id they both handle.
    /// </summary>
    partial void AddProtocolControllers(List<control.Controller> controllers)
    {
        controllers.Add(towerController);
        controllers.Add(taskController);
        controllers.Add(todolistController);
        controllers.Add(rankInfoController);
        controllers.Add(robpitController);
        controllers.Add(skillController);
    }
}
