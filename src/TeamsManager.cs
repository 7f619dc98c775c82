/*
 * Builds a player team's schedule for a 32-team, eight-group tournament: three fixed group-stage
 * opponents, then four knockout opponents drawn at random. GetOpponentsTeams is the only public
 * entry point, and it fills an array indexed by EGames. Group games come from a hardcoded
 * round-robin table. Each knockout helper finds the player's group by integer division and draws a
 * random team from the groups that bracket position faces. The static impossibleTeams buffer
 * carries the player and each drawn opponent forward, so the final's draw, which excludes them,
 * must run after the other three draws of the same call.
 */
using System;
using UnityEngine;

/// <summary>
/// Static and never instantiated; the only mutable state is impossibleTeams, which every call to
/// GetOpponentsTeams shares and overwrites.
/// </summary>
public static class TeamsManager
{
    /// <summary>
    /// Members are listed in the same order as ETeams, so casting a team's integer value to this
    /// enum gives its three-letter code; for example Iran and IRN are both 22. Inserting or
    /// reordering a member in either enum breaks that match.
    /// </summary>
    public enum EFIFACodes
    {
        BRA, // Бразилия - Хозяйка
        CRO, // Хорватия
        MEX, // Мексика
        CAM, // Камерун
        ESP, // Испания
        NED, // Нидерланды
        CHI, // Чили
        AUS, // Австралия
        COL, // Колумбия
        GRE, // Греция
        CIV, // Кот-д’Ивуар
        JPN, // Япония
        URU, // Уругвай
        CRC, // Коста-Рика
        ENG, // Англия
        ITA, // Италия
        SUI, // Швейцария
        ECU, // Эквадор
        FRA, // Франция
        HON, // Гондурас
        ARG, // Аргентина
        BIH, // Босния и Герцеговина
        IRN, // Иран
        NGA, // Нигерия
        GER, // Германия
        POR, // Португалия
        GHA, // Гана
        USA, // США
        BEL, // Бельгия
        ALG, // Алжир
        RUS, // Россия
        KOR, // Южная Корея
    }

    /// <summary>
    /// Values run from 0 to 31 in blocks of four, one block per group in EGroups order. GetGroup
    /// and every knockout draw compute teams from these values, so reordering members changes both
    /// the groups and the draws. NumberOfTeams equals 32, the count of real teams, and sizes the
    /// final's candidate pool.
    /// </summary>
    public enum ETeams
    {
        /// <summary>
        /// GetGroupOpponent returns None for an unknown team or tour, and impossibleTeams holds
        /// None in every slot until the first draw fills it.
        /// </summary>
        None = -1,

        // Группа А
        Brazil, // НашаБразилия
        Croatia, // Хорватия
        Mexico, // Мексика
        Cameroon, // Камерун

        // Группа B
        Spain, // Испания
        Netherlands, // Нидерланды
        Chile, // Чили
        Australia, // Австралия

        // Группа C
        Colombia, // Колумбия
        Greece, // Греция
        IvoryCoast, // КотДивуар
        Japan, // Япония

        // Группа D
        Uruguay, // Уругвай
        CostaRica, // Коста-Рика
        England, // Англия
        Italy, // Италия

        // Группа E
        Switzerland, // Швейцария
        Ecuador, // Эквадор
        France, // Франция
        Honduras, // Гондурас

        // Группа F
        Argentina, // Аргентина
        BosniaAndHerzegovina, // БоснияИГерцеговина
        Iran, // Иран
        Nigeria, // Нигерия

        // Группа G
        Germany, // Германия
        Portugal, // Португалия
        Ghana, // Гана
        UnitedStates, // Соединённые Штаты Америки

        // Группа H
        Belgium, // Бельгия
        Algeria, // Алжир
        Russia, // Россия
        SouthKorea, // Республика Корея

        // Общее количество стран на ЧМ
        NumberOfTeams,
    }

    /// <summary>
    /// Indexes the array returned by GetOpponentsTeams: values 0 to 2 are the group tours passed to
    /// GetGroupOpponent, 3 to 6 are the knockout rounds, and NumberOfGames (7) equals that array's
    /// length.
    /// </summary>
    public enum EGames
    {
        None = -1,
        FirstGroupGame,
        SecondGroupGame,
        ThirdGroupGame,
        RoundOfSixteen,
        Quarterfinal,
        Semifinal,
        Final,
        NumberOfGames,
    }

    /// <summary>
    /// Group size.
    /// </summary>
    private const int TEAMS_IN_GROUP = 4;

    /// <summary>
    /// Scratch list of teams the final cannot be drawn from. Slot 0 is the player, set by
    /// GetOpponentsTeams, and slots 1 to 3 hold the round-of-sixteen, quarterfinal and semifinal
    /// opponents written by their draws. Its length of four is subtracted from NumberOfTeams to
    /// size the final's pool, so adding a slot here also shrinks that pool.
    /// </summary>
    static TeamsManager.ETeams[] impossibleTeams = new TeamsManager.ETeams[] {TeamsManager.ETeams.None, TeamsManager.ETeams.None, TeamsManager.ETeams.None, TeamsManager.ETeams.None};

    /// <summary>
    /// Returns seven opponents indexed by EGames. Group opponents are the same on every call for a
    /// given team, while the four knockout opponents are redrawn with UnityEngine.Random each time.
    /// For a team outside the table, the three group slots come back as None and an error is logged
    /// once per tour.
    /// </summary>
    public static TeamsManager.ETeams[] GetOpponentsTeams(TeamsManager.ETeams playerTeam)
    {
        // Length is Final + 1 = 7, one slot per game from FirstGroupGame (0) to Final (6).
        TeamsManager.ETeams[] opponents = new TeamsManager.ETeams[(int)(TeamsManager.EGames.Final) + 1];

        // Must be written before GetFinalOpponent runs, because the final's pool excludes whatever
        // slot 0 holds.
        impossibleTeams[0] = playerTeam;
        // RoundOfSixteen is 3, so tours 0, 1 and 2 fill the three group-stage slots, which line up
        // with FirstGroupGame through ThirdGroupGame.
        for (int tour = 0; tour < (int)(TeamsManager.EGames.RoundOfSixteen); tour++)
        {
            opponents[tour] = GetGroupOpponent(playerTeam, tour);
        }

        // Each knockout helper both returns its opponent and records it in impossibleTeams slots
        // 1, 2 and 3, so these four calls must stay in this order. If the final were moved
        // earlier, it would exclude opponents left over from the previous call instead of this
        // call's.
        opponents[(int)(TeamsManager.EGames.RoundOfSixteen)] = GetRoundOfSixteenOpponent(playerTeam);
        opponents[(int)(TeamsManager.EGames.Quarterfinal)] = GetQuarterfinalOpponent(playerTeam);
        opponents[(int)(TeamsManager.EGames.Semifinal)] = GetSemifinalOpponent(playerTeam);
        opponents[(int)(TeamsManager.EGames.Final)] = GetFinalOpponent(playerTeam);

        return opponents;
    }

    /// <summary>
    /// Group indexes 0 to 7. A team's group is its ETeams value divided by TEAMS_IN_GROUP, and a
    /// group's first team is the index times TEAMS_IN_GROUP; for example E (4) starts at
    /// Switzerland (16).
    /// </summary>
    private enum EGroups
    {
        None = -1,
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
    }

    /// <summary>
    /// Hardcoded round-robin. Taking a group's teams in declaration order as a, b, c and d, tour 0
    /// pairs a-b and c-d, tour 1 pairs a-c and b-d, and tour 2 pairs a-d and b-c. Every group below
    /// follows this pattern, so each team meets each of the other three once and both sides of a
    /// fixture name each other; in group A, tour 1 gives Brazil against Mexico and Croatia against
    /// Cameroon.
    /// </summary>
    private static TeamsManager.ETeams GetGroupOpponent(TeamsManager.ETeams team, int tour)
    {
        switch (team)
        {
            case TeamsManager.ETeams.Brazil:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Croatia;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Mexico;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Cameroon;
                    }
                    // A known team with a tour outside 0 to 2 leaves the switch here and gets
                    // None, with no log message.
                    break;
                }
            case TeamsManager.ETeams.Croatia:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Brazil;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Cameroon;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Mexico;
                    }
                    break;
                }
            case TeamsManager.ETeams.Mexico:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Cameroon;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Brazil;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Croatia;
                    }
                    break;
                }
            case TeamsManager.ETeams.Cameroon:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Mexico;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Croatia;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Brazil;
                    }
                    break;
                }
            // Group B, values 4 to 7; the cases continue group by group through H, values 28 to
            // 31.
            case TeamsManager.ETeams.Spain:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Netherlands;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Chile;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Australia;
                    }
                    break;
                }
            case TeamsManager.ETeams.Netherlands:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Spain;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Australia;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Chile;
                    }
                    break;
                }
            case TeamsManager.ETeams.Chile:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Australia;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Spain;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Netherlands;
                    }
                    break;
                }
            case TeamsManager.ETeams.Australia:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Chile;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Netherlands;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Spain;
                    }
                    break;
                }
            case TeamsManager.ETeams.Colombia:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Greece;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.IvoryCoast;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Japan;
                    }
                    break;
                }
            case TeamsManager.ETeams.Greece:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Colombia;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Japan;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.IvoryCoast;
                    }
                    break;
                }
            case TeamsManager.ETeams.IvoryCoast:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Japan;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Colombia;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Greece;
                    }
                    break;
                }
            case TeamsManager.ETeams.Japan:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.IvoryCoast;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Greece;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Colombia;
                    }
                    break;
                }
            case TeamsManager.ETeams.Uruguay:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.CostaRica;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.England;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Italy;
                    }
                    break;
                }
            case TeamsManager.ETeams.CostaRica:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Uruguay;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Italy;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.England;
                    }
                    break;
                }
            case TeamsManager.ETeams.England:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Italy;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Uruguay;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.CostaRica;
                    }
                    break;
                }
            case TeamsManager.ETeams.Italy:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.England;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.CostaRica;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Uruguay;
                    }
                    break;
                }
            case TeamsManager.ETeams.Switzerland:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Ecuador;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.France;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Honduras;
                    }
                    break;
                }
            case TeamsManager.ETeams.Ecuador:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Switzerland;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Honduras;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.France;
                    }
                    break;
                }
            case TeamsManager.ETeams.France:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Honduras;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Switzerland;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Ecuador;
                    }
                    break;
                }
            case TeamsManager.ETeams.Honduras:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.France;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Ecuador;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Switzerland;
                    }
                    break;
                }
            case TeamsManager.ETeams.Argentina:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.BosniaAndHerzegovina;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Iran;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Nigeria;
                    }
                    break;
                }
            case TeamsManager.ETeams.BosniaAndHerzegovina:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Argentina;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Nigeria;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Iran;
                    }
                    break;
                }
            case TeamsManager.ETeams.Iran:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Nigeria;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Argentina;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.BosniaAndHerzegovina;
                    }
                    break;
                }
            case TeamsManager.ETeams.Nigeria:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Iran;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.BosniaAndHerzegovina;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Argentina;
                    }
                    break;
                }
            case TeamsManager.ETeams.Germany:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Portugal;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Ghana;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.UnitedStates;
                    }
                    break;
                }
            case TeamsManager.ETeams.Portugal:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Germany;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.UnitedStates;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Ghana;
                    }
                    break;
                }
            case TeamsManager.ETeams.Ghana:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.UnitedStates;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Germany;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Portugal;
                    }
                    break;
                }
            case TeamsManager.ETeams.UnitedStates:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Ghana;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Portugal;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Germany;
                    }
                    break;
                }
            case TeamsManager.ETeams.Belgium:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Algeria;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Russia;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.SouthKorea;
                    }
                    break;
                }
            case TeamsManager.ETeams.Algeria:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Belgium;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.SouthKorea;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Russia;
                    }
                    break;
                }
            case TeamsManager.ETeams.Russia:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.SouthKorea;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Belgium;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Algeria;
                    }
                    break;
                }
            case TeamsManager.ETeams.SouthKorea:
                {
                    if (tour == 0)
                    {
                        return TeamsManager.ETeams.Russia;
                    }
                    else if (tour == 1)
                    {
                        return TeamsManager.ETeams.Algeria;
                    }
                    else if (tour == 2)
                    {
                        return TeamsManager.ETeams.Belgium;
                    }
                    break;
                }
            // Reached for None, NumberOfTeams or any value outside 0 to 31; the error is logged
            // and None is returned below.
            default:
                Debug.LogError("This team does not exist!");
                break;
        }
        return TeamsManager.ETeams.None;
    }

    /// <summary>
    /// The round-of-sixteen pairing is fixed by group: A with B, C with D, E with F and G with H.
    /// The team within the partner group is random, so any of its four members can be drawn
    /// regardless of group results.
    /// </summary>
    private static TeamsManager.ETeams GetRoundOfSixteenOpponent(TeamsManager.ETeams team)
    {
        TeamsManager.EGroups group = GetGroup(team);
        TeamsManager.EGroups opponentGroup = TeamsManager.EGroups.None;

        switch (group)
        {
            // Partners are an even group index and the next odd one, A (0) with B (1) and so on.
            case TeamsManager.EGroups.A:
                {
                    opponentGroup = TeamsManager.EGroups.B;
                    break;
                }
            case TeamsManager.EGroups.B:
                {
                    opponentGroup = TeamsManager.EGroups.A;
                    break;
                }
            case TeamsManager.EGroups.C:
                {
                    opponentGroup = TeamsManager.EGroups.D;
                    break;
                }
            case TeamsManager.EGroups.D:
                {
                    opponentGroup = TeamsManager.EGroups.C;
                    break;
                }
            case TeamsManager.EGroups.E:
                {
                    opponentGroup = TeamsManager.EGroups.F;
                    break;
                }
            case TeamsManager.EGroups.F:
                {
                    opponentGroup = TeamsManager.EGroups.E;
                    break;
                }
            case TeamsManager.EGroups.G:
                {
                    opponentGroup = TeamsManager.EGroups.H;
                    break;
                }
            case TeamsManager.EGroups.H:
                {
                    opponentGroup = TeamsManager.EGroups.G;
                    break;
                }
            default:
                Debug.LogError("This group does not exist!");
                break;
        }

        // The partner group's index times four gives its first team, and Random.Range with int
        // arguments excludes the upper bound, so it adds 0 to 3. Example: Iran (22) is in group F
        // (5), whose partner is E (4), so the result is 16 plus 0 to 3, which is one of
        // Switzerland, Ecuador, France or Honduras.
        int randomTeam = (int)opponentGroup * TEAMS_IN_GROUP + UnityEngine.Random.Range(0, TEAMS_IN_GROUP);

        TeamsManager.ETeams newTeam = (TeamsManager.ETeams)(randomTeam);
        // Recorded so the final's draw cannot repeat this opponent.
        impossibleTeams[1] = newTeam;

        return newTeam;
    }

    /// <summary>
    /// The quarterfinal draw covers both groups of the neighbouring pair: A and B face C and D, E
    /// and F face G and H, and the reverse.
    /// </summary>
    private static TeamsManager.ETeams GetQuarterfinalOpponent(TeamsManager.ETeams team)
    {
        TeamsManager.EGroups group = GetGroup(team);
        TeamsManager.EGroups[] opponentGroups = new TeamsManager.EGroups[] { TeamsManager.EGroups.None, TeamsManager.EGroups.None };

        switch (group)
        {
            case TeamsManager.EGroups.A:
            case TeamsManager.EGroups.B:
                {
                    opponentGroups[0] = TeamsManager.EGroups.C;
                    opponentGroups[1] = TeamsManager.EGroups.D;
                    break;
                }
            case TeamsManager.EGroups.C:
            case TeamsManager.EGroups.D:
                {
                    opponentGroups[0] = TeamsManager.EGroups.A;
                    opponentGroups[1] = TeamsManager.EGroups.B;
                    break;
                }
            case TeamsManager.EGroups.E:
            case TeamsManager.EGroups.F:
                {
                    opponentGroups[0] = TeamsManager.EGroups.G;
                    opponentGroups[1] = TeamsManager.EGroups.H;
                    break;
                }
            case TeamsManager.EGroups.G:
            case TeamsManager.EGroups.H:
                {
                    opponentGroups[0] = TeamsManager.EGroups.E;
                    opponentGroups[1] = TeamsManager.EGroups.F;
                    break;
                }
            default:
                Debug.LogError("This group does not exist!");
                break;
        }

        // The two listed groups are consecutive, so starting at the first one's first team and
        // adding 0 to 7 spans all eight teams of both. Example: a group F team gets 6 * 4 plus 0
        // to 7, which is 24 to 31, Germany through SouthKorea.
        int randomTeam = (int)opponentGroups[0] * TEAMS_IN_GROUP + UnityEngine.Random.Range(0, 8);

        TeamsManager.ETeams newTeam = (TeamsManager.ETeams)(randomTeam);
        impossibleTeams[2] = newTeam;

        return newTeam;
    }

    /// <summary>
    /// The semifinal draw picks from the other half of the bracket: groups A to D face E to H, and
    /// the reverse.
    /// </summary>
    private static TeamsManager.ETeams GetSemifinalOpponent(TeamsManager.ETeams team)
    {
        TeamsManager.EGroups group = GetGroup(team);
        TeamsManager.EGroups[] opponentGroups = new TeamsManager.EGroups[] { TeamsManager.EGroups.None, TeamsManager.EGroups.None, TeamsManager.EGroups.None, TeamsManager.EGroups.None };

        switch (group)
        {
            case TeamsManager.EGroups.A:
            case TeamsManager.EGroups.B:
            case TeamsManager.EGroups.C:
            case TeamsManager.EGroups.D:
                {
                    opponentGroups[0] = TeamsManager.EGroups.E;
                    opponentGroups[1] = TeamsManager.EGroups.F;
                    opponentGroups[2] = TeamsManager.EGroups.G;
                    opponentGroups[3] = TeamsManager.EGroups.H;
                    break;
                }
            case TeamsManager.EGroups.E:
            case TeamsManager.EGroups.F:
            case TeamsManager.EGroups.G:
            case TeamsManager.EGroups.H:
                {
                    opponentGroups[0] = TeamsManager.EGroups.A;
                    opponentGroups[1] = TeamsManager.EGroups.B;
                    opponentGroups[2] = TeamsManager.EGroups.C;
                    opponentGroups[3] = TeamsManager.EGroups.D;
                    break;
                }
            default:
                Debug.LogError("This group does not exist!");
                break;
        }

        // Four consecutive groups hold 16 teams, so the first group's first team plus 0 to 15
        // covers all of them. Example: a group B team gets 4 * 4 plus 0 to 15, which is 16 to 31;
        // a group G team gets 0 plus 0 to 15, Brazil through Italy.
        int randomTeam = (int)opponentGroups[0] * TEAMS_IN_GROUP + UnityEngine.Random.Range(0, 16);

        TeamsManager.ETeams newTeam = (TeamsManager.ETeams)(randomTeam);
        // This is the last knockout slot, recorded before GetFinalOpponent reads the list.
        impossibleTeams[3] = newTeam;

        return newTeam;
    }

    /// <summary>
    /// Draws uniformly from every team not in impossibleTeams, that is, any team other than the
    /// player and this call's three earlier knockout opponents. Group-stage opponents and teams
    /// from the player's own half of the bracket stay eligible.
    /// </summary>
    private static TeamsManager.ETeams GetFinalOpponent(TeamsManager.ETeams team)
    {
        // Allocates 32 - 4 = 28 slots. When called through GetOpponentsTeams with a real team, the
        // four excluded entries come from four different groups (the player's, its
        // round-of-sixteen partner, the quarterfinal pair and the other half). They are therefore
        // distinct, and exactly 28 teams pass the filter, filling every slot.
        TeamsManager.ETeams[] possibleTeams = new TeamsManager.ETeams[(int)TeamsManager.ETeams.NumberOfTeams - impossibleTeams.Length];

        int counter = 0;
        for (int teamIter = 0; teamIter < (int)TeamsManager.ETeams.NumberOfTeams; teamIter++)
        {
            bool isImpossible = false;
            for (int impossibleTeamsIter = 0; impossibleTeamsIter < impossibleTeams.Length; impossibleTeamsIter++)
            {
                // Every excluded entry is compared without breaking early; any single match marks
                // the team as excluded.
                if (teamIter == (int)(impossibleTeams[impossibleTeamsIter]))
                {
                    isImpossible = true;
                }
            }
            if (!isImpossible)
            {
                // counter advances only on kept teams, so the candidates stay packed at the front
                // in ETeams order.
                possibleTeams[counter] = (TeamsManager.ETeams)(teamIter);
                counter++;
            }
        }

        // Random.Range(0, 28) returns 0 to 27, so each of the 28 candidates has an equal chance.
        return possibleTeams[UnityEngine.Random.Range(0, possibleTeams.Length)];
    }

    private static TeamsManager.EGroups GetGroup(TeamsManager.ETeams team)
    {
        // Integer division by four: Spain (4) through Australia (7) give 1, group B, and
        // SouthKorea (31) gives 7, group H.
        int group = (int)team / TEAMS_IN_GROUP;
        return (TeamsManager.EGroups)(group);
    }
}
