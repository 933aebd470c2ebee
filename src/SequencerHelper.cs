/*
 * Translates an enum for a wanted effect into the resource name of the matching sequence: per
 * hero, per bear boss action, per suslik action and per witch action. The hero lookup reads the
 * current hero's model ID from GameDataManager, turns it into a HeroType, then picks the name from
 * that hero's own table. Every lookup starts from an empty string and returns it unchanged when no
 * case matches. SequencerModule.Play ignores an empty name, so an unsupported combination plays
 * nothing rather than failing. Several heroes share or borrow another hero's resource names.
 */
using GALNELOR;
using UnityEngine;
/// <summary>
/// Has only static members and no state of its own, so each hero lookup reads the current hero
/// afresh.
/// </summary>
public class SequencerHelper
{
    /// <summary>
    /// Derives the hero type by subtracting 1000 from the current hero's model ID; for example, an
    /// ID of 1003 gives the enum value 3. The cast does not check the range, so an ID outside the
    /// HeroType values yields an unnamed value that matches no branch in GetHeroSequencerName.
    /// </summary>
    public static HeroType GetHeroType()
    {
        // Dereferences GameDataManager's Hero and its Model, so both must be set before any hero
        // lookup.
        int type =  ISingleton<GameDataManager>.Instance().Hero.Model.Id - 1000; 
        return (HeroType)type;
    }


    /// <summary>
    /// Resolves the current hero first, then looks up the requested effect in that hero's switch,
    /// returning an empty string when either has no entry. JumpEnd and Change give the same names
    /// for every listed hero, while the other effects vary, and not every hero lists MoveAttack,
    /// AirAttack or AirAttackEnd. For example, a candy hero asking for AirAttack finds no case and
    /// gets an empty string, while asking for AirAttackEnd gets its own name.
    /// </summary>
    public static string GetHeroSequencerName(SequencerHeroType sequencerHeroType)
    {
        // Stays empty unless a case below assigns it; callers must treat the empty value as
        // meaning no sequence.
        string name = string.Empty;
        HeroType heroType = GetHeroType();
        // Pino has AirAttack and MoveAttack entries on top of the common set. Its Hit name uses
        // the shared "fa" prefix rather than its own "zs".
        if (heroType == HeroType.pino)
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_zs_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_fa_sj";
                    break;
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;
                case SequencerHeroType.Move:
                    name = "fx_ch_zs_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_zs_win";
                    break;
                case SequencerHeroType.AirAttack:
                    name = "fx_ch_zs_AirAttack";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_zs_LongIdle";
                    break;
                case SequencerHeroType.MoveAttack:
                    name = "fx_ch_zs_MoveAttack2_2";
                    break;
            }
        }
        else if (heroType == HeroType.puss)
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_ss_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_ss_sj";
                    break;
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;
                case SequencerHeroType.Move:
                    name = "fx_ch_ss_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_ss_win";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_ss_LongIdle";
                    break;
            }
        }
        else if (heroType == HeroType.redcap)
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_fs_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_fs_sj";
                    break;
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;
                case SequencerHeroType.Move:
                    name = "fx_ch_fs_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_fs_win";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_fs_LongIdle";
                    break;
            }
        }
        else if (heroType == HeroType.candy)
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_an_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_fa_sj";
                    break;     
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;          
                case SequencerHeroType.Move:
                    name = "fx_ch_an_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_an_win";
                    break;
                case SequencerHeroType.AirAttackEnd:
                    name = "fx_ch_an_AirAttackEnd";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_an_LongIdle";
                    break;
                case SequencerHeroType.MoveAttack:
                    name = "fx_ch_an_MoveAttack";
                    break;
            }
        }
        else if (heroType == HeroType.peter)
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_pt_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_pt_sj";
                    break;
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;
                case SequencerHeroType.Move:
                    name = "fx_ch_pt_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_pt_win";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_pt_LongIdle";
                    break;
                case SequencerHeroType.MoveAttack:
                    name = "fx_ch_pt_MoveAttack";
                    break;
                case SequencerHeroType.AirAttack:
                    name = "fx_ch_pt_AirAttack";
                    break;
            }
        }
        else if (heroType == HeroType.queen)
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_fs_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_fs_sj";
                    break;
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;
                case SequencerHeroType.Move:
                    name = "fx_ch_fs_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_fs_win";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_queen_LongIdle";
                    break;
            }
        }
        else if(heroType == HeroType.god) 
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_lg_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_fa_sj";
                    break;
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;
                case SequencerHeroType.Move:
                    name = "fx_ch_zs_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_ds_win";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_lg_LongIdle";
                    break;
                case SequencerHeroType.MoveAttack:
                    name = "fx_ch_lg_MoveAttack";
                    break; 
            }
        }
        else if(heroType == HeroType.christmas)
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_pt_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_ss_sj";
                    break;
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;
                case SequencerHeroType.Move:
                    name = "fx_ch_ss_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_ss_win";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_ss_LongIdle";
                    break;
                case SequencerHeroType.MoveAttack:
                    name = "fx_ch_christmas_MoveAttack";
                    break;
            }
        }
        else if(heroType == HeroType.aladdin)
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_aladdin_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_fa_sj";
                    break;
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;
                case SequencerHeroType.Move:
                    name = "fx_ch_zs_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_zs_win";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_aladdin_LongIdle";
                    break;
                case SequencerHeroType.AirAttack:
                    name = "fx_ch_aladdin_AirAttack";
                    break;
            }
        }
        else if(heroType == HeroType.olaf)
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_xr_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_fs_sj";
                    break;
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;
                case SequencerHeroType.Move:
                    name = "fx_ch_xr_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_fs_win";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_queen_LongIdle";
                    break;
            }
        }
        else if( heroType == HeroType.troubleBear)
        {
            switch (sequencerHeroType)
            {
                case SequencerHeroType.Attack:
                    name = "fx_ch_gz_Attack";
                    break;
                case SequencerHeroType.Hit:
                    name = "fx_ch_fa_sj";
                    break;
                case SequencerHeroType.JumpEnd:
                    name = "fx_ch_jumpend";
                    break;
                case SequencerHeroType.Move:
                    name = "fx_ch_zs_move";
                    break;
                case SequencerHeroType.Change:
                    name = "fx_ch_Change";
                    break;
                case SequencerHeroType.Win:
                    name = "fx_ch_zs_win";
                    break;
                case SequencerHeroType.LongIdle:
                    name = "fx_ch_lg_LongIdle";
                    break;
                case SequencerHeroType.MoveAttack:
                    name = "fx_ch_ddx_MoveAttack";
                    break;
                case SequencerHeroType.AirAttack:
                    name = "fx_ch_ddx_AirAttack";
                    break; 
            }
        }

        // An unlisted hero type, including an out-of-range cast from GetHeroType, reaches here
        // with the empty string.
        return name;
    }

    /// <summary>
    /// Maps a bear boss action to its "fx_boss_xm_" resource name without consulting the current
    /// hero. The names do not all follow the action: Move gives the Attack2_2 resource, and Hit and
    /// Vertigo give the Dizzy_1 and Dizzy_2 resources, whose suffixes match ActionHelper's Dash2,
    /// Dizzy1 and Dizzy2 values. Any value not listed returns an empty string.
    /// </summary>
    public static string GetBearSequencerName(SequencerBearType bearType)
    {
        string name = string.Empty;
        switch (bearType)
        {
            case SequencerBearType.Attack1:
                name = "fx_boss_xm_Attack1_1";
                break;
            case SequencerBearType.Attack2:
                name = "fx_boss_xm_Attack1_2";
                break;
            case SequencerBearType.Move:
                name = "fx_boss_xm_Attack2_2";
                break;
            // Slowdown points at the same Attack2_2 base name as Move, with an extra suffix, so
            // the two are separate resources.
            case SequencerBearType.Slowdown:
                name = "fx_boss_xm_Attack2_2_jiansu";
                break;
            case SequencerBearType.Born:
                name = "fx_boss_xm_Born";
                break;
            case SequencerBearType.Hit:
                name = "fx_boss_xm_Dizzy_1";
                break;
            case SequencerBearType. Vertigo:
                name = "fx_boss_xm_Dizzy_2";
                break;
            case SequencerBearType.Dead:
                name = "fx_boss_xm_Dead";
                break;    
        }

        return name;
    }

    /// <summary>
    /// Maps a suslik action to its resource name. The four listed values each have a distinct name,
    /// and anything else returns an empty string.
    /// </summary>
    public static string GetSusliksSequencerName(SequencerSusliksType susliksType)
    {
        string name = string.Empty;
        switch (susliksType)
        {
            case SequencerSusliksType.WarriorAttack:
                name = "fx_susliks_attack";
                break;
            case SequencerSusliksType.In:
                name = "fx_susliks_in";
                break;
            case SequencerSusliksType.Out:
                name = "fx_susliks_out";
                break;
            case SequencerSusliksType.Defence:
                name = "fx_susliks_defence";
                break;  
        }

        return name;
    }

    /// <summary>
    /// Maps a witch action to a name made of the "fx_seq_witch_" prefix plus the action's own name,
    /// covering nine actions. Unlisted values return an empty string.
    /// </summary>
    public static string GetWitchSequencerName(SequencerWitchType witchType)
    {
        string name = string.Empty;
        switch (witchType)
        {
            case SequencerWitchType.Born:
                name = "fx_seq_witch_Born";
                break;
            case SequencerWitchType.Attack:
                name = "fx_seq_witch_Attack";
                break;
            case SequencerWitchType.LaserAttack:
                name = "fx_seq_witch_LaserAttack";
                break;
            case SequencerWitchType.InkAttack:
                name = "fx_seq_witch_InkAttack";
                break;
            case SequencerWitchType.FountainAttack:
                name = "fx_seq_witch_FountainAttack";
                break;
            case SequencerWitchType.Dead:
                name = "fx_seq_witch_Dead";
                break;
            case SequencerWitchType.Fly:
                name = "fx_seq_witch_Fly";
                break;
            case SequencerWitchType.Hit:
                name = "fx_seq_witch_Hit";
                break;
            case SequencerWitchType.Idle:
                name = "fx_seq_witch_Idle";
                break;
        }

        return name;
    }
}
