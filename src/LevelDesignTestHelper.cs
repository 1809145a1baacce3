/// <summary>
/// Teams for test fights and demo builds.
/// </summary>
public class LevelDesignTestHelper
{
    public const int ELVIRE = 7;
    public const int ANEM = 8;
    public const int ROSE = 9;

    public static Team fakeTeamWithElvireAnemAndRose()
    {
        Team team = new Team();
        team.warriorList.Add(TeamService.newWarrior(ELVIRE, 15, 1));
        team.warriorList.Add(TeamService.newWarrior(ANEM, 15, 2));
        team.warriorList.Add(TeamService.newWarrior(ROSE, 15, 4));
        return team;
    }

    // every class at level 10: five in the team (the fight has hero slots 0 to 4), the others on the bench
    public static void fullTeamDemoDungeonBuilder()
    {
        PlayerModel model = PlayerModel.Instance;
        model.team.warriorList.Clear();
        model.bench.warriorList.Clear();
        for (int classeId = 0; classeId < GameModel.Instance.classeList.Count; classeId++)
        {
            if (classeId < 5)
            {
                model.team.warriorList.Add(TeamService.newWarrior(classeId, 10, classeId));
            }
            else
            {
                model.bench.warriorList.Add(TeamService.newWarrior(classeId, 10, 0));
            }
        }
        model.saveAll();
    }
}
