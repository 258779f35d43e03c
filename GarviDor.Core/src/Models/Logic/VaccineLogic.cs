/*
 * Builds the label used in notices for one vaccine dose from its ID, name, phase and step. Four
 * fixed ID lists choose the label pattern, and an ID in none of them gets a generic phase-and-step
 * label.
 */
using System;
using System.Collections.Generic;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Logic
{
    public class VaccineLogic
    {
        SQLiteConnection _connection;

        #region VaccineIdList

        //初回2回　追加１回
        List<string> vaccineIdListA = new List<string>() { "V013", "V016" };

        //回数のみ
        List<string> vaccineIdListB = new List<string>() { "V005", "V011", "V010", "V014", "V012", "V015", "X003" };

        //期数紐付け
        List<string> vaccineIdListC = new List<string>() { "V006", "V003", "X001", "X002" };

        //特殊（1期初回2回　1期追加１回　2期1回）
        List<string> vaccineIdListD = new List<string>() { "V001", "V007", "V002", "V004" };


        #endregion

        public VaccineLogic(SQLiteConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// VaccineIdと期と回から、お知らせ用のワクチン名を生成
        /// </summary>
        public string GetVaccineInfo(string vaccineId, string vaccineName, int vaccinePhase, int vaccineStep)
        {
            string vaccineInfo = "";
            // The lists are tested in the order A, B, C, D, so an ID added to two lists takes the
            // format of the first one.
            if (vaccineIdListA.Contains(vaccineId))
            {
                // For list A, phase 1 with step 1 or 2 gives the initial label, for example name +
                // "  初回  2回". Any other phase or step, such as phase 2 step 1, gives the single
                // additional label.
                if (vaccinePhase == 1 && vaccineStep <= 2)
                {
                    vaccineInfo = vaccineName + "  初回  " + vaccineStep + "回";
                }
                else
                {
                    vaccineInfo = vaccineName + "  追加  " + "1回";
                }
            }
            else if (vaccineIdListB.Contains(vaccineId))
            {
                // List B ignores the phase, so phase 2 step 3 is shown only as "3回".
                vaccineInfo = vaccineName + "  " + vaccineStep + "回";
            }
            else if (vaccineIdListC.Contains(vaccineId))
            {
                vaccineInfo = vaccineName + "  第" + vaccinePhase + "期" + "  " + vaccineStep + "回";
            }
            else if (vaccineIdListD.Contains(vaccineId))
            {
                if (vaccineId.Equals("V007"))
                {
                    // For V007, phase 1 step 3 is the phase 1 additional dose. Every other phase
                    // or step, including phase 1 step 4, is labelled as phase 2.
                    if (vaccinePhase == 1 && vaccineStep <= 2)
                    {
                        vaccineInfo = vaccineName + "  第1期初回  " + vaccineStep + "回";
                    }
                    else if (vaccinePhase == 1 && vaccineStep == 3)
                    {
                        vaccineInfo = vaccineName + "  第1期追加  " + "1回";
                    }
                    else
                    {
                        vaccineInfo = vaccineName + "  第2期  " + "1回";
                    }
                }
                else
                {
                    // The other IDs in list D treat phase 1 step 3 as initial, so the same inputs
                    // give "第1期初回  3回" here but "第1期追加" for V007. Every remaining case, including
                    // phase 2, is labelled as the phase 1 additional dose.
                    if (vaccinePhase == 1 && vaccineStep <= 3)
                    {
                        vaccineInfo = vaccineName + "  第1期初回  " + vaccineStep + "回";
                    }
                    else
                    {
                        vaccineInfo = vaccineName + "  第1期追加  " + "1回";
                    }
                }
            }
            else
            {
                // For an unlisted ID, phase 2 step 1 gives name + "  2期  1回".
                vaccineInfo = vaccineName + "  " + vaccinePhase + "期" + "  " + vaccineStep + "回";
            }

            return vaccineInfo;
        }
    }
}
