/*
 * Runs a fixed script of edits on the engine's model and current selection once for each
 * configured language, and saves a PNG after each step it wants to show. Each step builds on the
 * state left by the steps before it, so the order of calls must be kept. Each language pass builds
 * three separate scenes, each started with Clear: a small adventure built step by step, a scene
 * for the and/or conditions, and a scene for the wished/not-wished conditions. Screenshot raises
 * OnRefreshUI so subscribers can redraw, then asks the application to capture the image. The
 * starting language is restored after the loop.
 */
using Gnerx.Tools.Collection.Graph;
using PELSAVIA.Core.Data;

namespace PELSAVIA.Editor.Generation
{
    /// <summary>
    /// Generate documentation screenshots
    /// </summary>
	public class DocGenerator
	{
		/// <summary>
		/// Engine used by every step, both for model edits and for the application's language and
		/// capture; set only in the constructor.
		/// </summary>
		private Engine m_engine;
		/// <summary>
		/// Raised before each capture with the fit, center and showErrors flags; with no subscriber
		/// the capture still happens, just without a refresh.
		/// </summary>
		public event HandlerRefreshUI OnRefreshUI;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="engine"></param>
        public DocGenerator(Engine engine)
		{
			m_engine = engine;
		}

		/// <summary>
		/// Generate
		/// </summary>
		public void Go()
		{
			// Kept so the language can be set back after the loop, which switches it with
			// SetLanguage.
			var currentCulture = m_engine.Application.Config.Language;

            // Every pass replays the whole script, so each id gives one file per language, e.g.
            // "001" becomes "001_FR.png" when the language name is "fr".
            foreach (var culture in m_engine.Application.Config.AvailableLanguages)
            {
                m_engine.Application.SetLanguage(culture);
                // Each pass starts from a cleared model, so labels such as "home.awakening" can be
                // created again without clashing with the previous pass.
                m_engine.Clear();

                Fact start = m_engine.Model.SetFact(PELSAVIA.Core.Properties.Resources.DefaultStartLabel, PELSAVIA.Core.Properties.Resources.DefaultStartDescription, true, 63.0, 196.0);
                // The fact is made current first, because the next call marks the current fact as
                // the start.
                m_engine.SetCurrentFact(start);
                m_engine.SetCurrentFactAsStart();
                Screenshot("001", false, true);

                m_engine.SetCurrentFactText("Adventure of a powerfull warrior.\n\nAuthor: PELSAVIA");

                Screenshot("002", false, true);

                // This fact is renamed to "home.awakening" below, and the later SetAction calls
                // find it by that label, so the rename must come before them.
                Fact someFact = m_engine.Model.SetFact(PELSAVIA.Core.Properties.Resources.DefaultTextFactLabel, PELSAVIA.Core.Properties.Resources.DefaultTextFactDescription, true, 83.0, -86.0);
                m_engine.SetCurrentFact(someFact);

                Screenshot("003", false, true);

                m_engine.SetCurrentFactLabel("home.awakening");

                Screenshot("004", false, true);

                m_engine.SetCurrentFactText("You are in your room");

                Screenshot("005_1", false, true);

                Action startAction = m_engine.Model.SetAction(PELSAVIA.Core.Properties.Resources.DefaultStartLabel, "home.awakening", PELSAVIA.Core.Properties.Resources.DefaultTextActionDescription, string.Empty);
                // SetAction does not change the selection, so the start fact is fetched again and
                // made current before the action is selected on it.
                m_engine.SetCurrentFact(m_engine.Model.GetStartFact());
                m_engine.SetCurrentFactAction(startAction);

                Screenshot("005_7", false, true);

                m_engine.SetCurrentFactActionDescription("Start the adventure");

                Screenshot("006", false, true);

                // Replaces the plain text with rich text carrying the same title and author, so
                // capture 007 shows formatted text.
                m_engine.SetCurrentFactText("{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1036{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}}\r\n{\\colortbl ;\\red0\\green0\\blue128;}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n\\par\r\n\\par\r\n\\pard\\qc\\cf1\\b\\fs20 Adventure of a powerfull warrior\\cf0\\b0\\fs17\\par\r\n\\pard\\par\r\n\\b Author \\b0 : \\i\\fs20 PELSAVIA\\i0\\fs17\\par\r\n}\r\n ");

                Screenshot("007", false, true);

                // The result is not kept because later actions reach this fact by its label.
                m_engine.Model.SetFact("village.main_place", "You exit the village", true, -108.0, -417.0);
                Fact homeShoesFact = m_engine.Model.SetFact("home.take_shoes", "you take your shoes", true, 139.0, -456.0);
                Fact noExitFact = m_engine.Model.SetFact("home.no_exit", "You can not exit", true, 421.0, -420.0);

                Screenshot("008", false, true);

                // The awakening fact is made current again before its three outgoing actions are
                // added.
                m_engine.SetCurrentFact(someFact);
                Action goOutsideNoShoesAction = m_engine.Model.SetAction("home.awakening", "village.main_place", "Go outside", string.Empty);
                m_engine.Model.SetPosition(goOutsideNoShoesAction, -113, -326);

                Action lookAction = m_engine.Model.SetAction("home.awakening", "home.take_shoes", "Take shoes", string.Empty);
                m_engine.Model.SetPosition(lookAction, 32, -296);

                Action goOutsideNotAllowedAction = m_engine.Model.SetAction("home.awakening", "home.no_exit", "Go outside", string.Empty);
                m_engine.Model.SetPosition(goOutsideNotAllowedAction, 378, -295);
                m_engine.SetCurrentFactAction(goOutsideNotAllowedAction);

                Screenshot("009_1", false, true);

                m_engine.SetCurrentFactAction(goOutsideNoShoesAction);

                Screenshot("009_2", false, true);

                // The condition is kept so its initially-visited flag can be toggled for capture
                // 011.
                Condition condition = m_engine.Model.AddCondition(goOutsideNoShoesAction, homeShoesFact);

                Screenshot("010", false, true);

                m_engine.Model.ToggleInitialyVisited(condition);

                Screenshot("011", false, true);

                Action takeShoesAction = m_engine.Model.SetAction("home.take_shoes", "home.awakening", "Put your shoes on your feet", string.Empty);
                m_engine.Model.SetPosition(takeShoesAction, 191, -248);

                Screenshot("012", false, true);

                m_engine.SetCurrentFactAction(goOutsideNotAllowedAction);
                // The action is selected before its condition is added, so capture 013 shows that
                // action.
                m_engine.Model.AddCondition(goOutsideNotAllowedAction, homeShoesFact);

                Screenshot("013", false, true);

                Action cancelAction = m_engine.Model.SetAction("home.no_exit", "home.awakening", "Look again", string.Empty);
                m_engine.Model.SetPosition(cancelAction, 432, -57);

                Screenshot("014", false, true);

                m_engine.SetCurrentFactAction(lookAction);
                m_engine.Model.AddCondition(lookAction, homeShoesFact);

                // These texts are set without a capture of their own; they show up in later
                // captures.
                m_engine.SetCurrentFact(homeShoesFact);
                m_engine.SetCurrentFactText("You take your shoes");

                m_engine.SetCurrentFact(noExitFact);
                m_engine.SetCurrentFactText("You don't have any shoes");


                /* Start */
                m_engine.SetCurrentFact(someFact);
                Screenshot("015", false, true);

                m_engine.SetCurrentFactAction(goOutsideNoShoesAction);
                // Visited flags are toggled on the facts already passed through, so capture 017_1
                // shows progress along the path.
                m_engine.Model.ToggleVisited(start);
                m_engine.Model.ToggleVisited(someFact);

                Screenshot("017_1", false, true);

                m_engine.Model.ToggleVisited(homeShoesFact);
                m_engine.SetCurrentFact(homeShoesFact);
                m_engine.SetCurrentFactAction(takeShoesAction);

                Screenshot("017_2", false, true);

                m_engine.Model.SetActionPrefix(goOutsideNoShoesAction, "If you have taken your shoes");
                m_engine.Model.SetActionPrefix(lookAction, "If you don't have taken your shoes");
                m_engine.Model.SetActionPrefix(goOutsideNotAllowedAction, "If you don't have taken your shoes");

                // The game restarts after the prefixes are set; capture 018 is taken here, before
                // the auto layout that precedes capture 016.
                m_engine.RestartGame();

                Screenshot("018", false, true);

                m_engine.AutoLayoutGraph();

                Screenshot("016", false, true);


                // Second scene. The start fact left after Clear is deleted next, so only the four
                // facts below appear.
                m_engine.Clear();

                m_engine.Model.Delete(m_engine.Model.GetStartFact());

                // Only an upper-cased culture name of exactly "FR" picks the French label; any
                // other name, "fr-FR" included, gets the English one, and the description stays
                // English in both cases.
                Fact hatTaken = m_engine.Model.SetFact(culture.Name.ToUpperInvariant() == "FR" ? "Chapeau pris" : "Hat taken", "Hat taken", true, -600.0, 30.0);
                Fact room = m_engine.Model.SetFact(culture.Name.ToUpperInvariant() == "FR" ? "Pièce" : "Room", "Room", true, -500.0, 30.0);
                Fact umbrellaTaken = m_engine.Model.SetFact(culture.Name.ToUpperInvariant() == "FR" ? "Parapluie pris" : "Umbrella taken", "Umbrella taken", true, -400.0, 30.0);
                Fact outside = m_engine.Model.SetFact(culture.Name.ToUpperInvariant() == "FR" ? "Dehors" : "Outside", "Outside", true, -500.0, -300.0);
                m_engine.Model.ToggleVisited(hatTaken);
                m_engine.Model.ToggleVisited(room);
                // Created from two facts rather than from labels; the description is set directly
                // on the returned action.
                Action goOutside = m_engine.Model.CreateAction(room, outside);
                goOutside.Description = (culture.Name.ToUpperInvariant() == "FR" ? "Sortir" : "Go outside");
                // Both conditions use true, while the third scene uses false for its single
                // condition.
                m_engine.Model.AddCondition(goOutside, hatTaken, true);
                m_engine.Model.AddCondition(goOutside, umbrellaTaken, true);

                // The five-argument overload hides errors and captures only the graph.
                Screenshot("Conditions_and", false, true, false, true);

                // The same two conditions are captured again after the action type is toggled,
                // giving the and/or pair.
                m_engine.Model.ToggleActionType(goOutside);

                Screenshot("Conditions_or", false, true, false, true);

                // Third scene, cleared and stripped of its start fact in the same way as the
                // second.
                m_engine.Clear();

                m_engine.Model.Delete(m_engine.Model.GetStartFact());

                Fact monsterEncounter = m_engine.Model.SetFact(culture.Name.ToUpperInvariant() == "FR" ? "Rencontre" : "Encounter", "Encounter", true, -1300.0, -130.0);
                Fact run = m_engine.Model.SetFact(culture.Name.ToUpperInvariant() == "FR" ? "Fuite" : "Escape", "Escape", true, -1300.0, -380.0);
                Fact swordDiscovered = m_engine.Model.SetFact(culture.Name.ToUpperInvariant() == "FR" ? "Epée découverte" : "Sword discovered", "Sword discovered", true, -1150.0, -220.0);
                m_engine.Model.ToggleVisited(monsterEncounter);
                Action fight = m_engine.Model.CreateAction(monsterEncounter, run);
                fight.Description = (culture.Name.ToUpperInvariant() == "FR" ? "Fuir" : "Run away");

                // Kept so its initially-visited flag can be toggled before the two "wished"
                // captures.
                Condition condition2 = m_engine.Model.AddCondition(fight, swordDiscovered, false);

                Screenshot("Conditions_not_wished_not_provided", false, true, false, true);

                // Toggling this fact's visited flag between captures shows the same condition with
                // and without it; the second toggle, further down, clears it again.
                m_engine.Model.ToggleVisited(swordDiscovered);

                Screenshot("Conditions_not_wished_provided", false, true, false, true);

                m_engine.Model.ToggleInitialyVisited(condition2);

                // The action and target are renamed so the next captures read as a fight rather
                // than an escape.
                fight.Description = (culture.Name.ToUpperInvariant() == "FR" ? "Combattre" : "Fight");
                run.Label = (culture.Name.ToUpperInvariant() == "FR" ? "Combat" : "Monster fight");

                Screenshot("Conditions_wished_provided", false, true, false, true);

                m_engine.Model.ToggleVisited(swordDiscovered);

                Screenshot("Conditions_wished_not_provided", false, true, false, true);

            }

            // Restore culture
            m_engine.Application.SetLanguage(currentCulture);

        }

        /// <summary>
        /// Screenshot
        /// </summary>
        /// <param name="id"></param>
        /// <param name="fit"></param>
        /// <param name="center"></param>
        /// <param name="showErrors"></param>
        /// <param name="graphOnly"></param>
        private void Screenshot(string id, bool fit, bool center, bool showErrors, bool graphOnly)
        {
            // Subscribers redraw before the capture so the image shows the state just set.
            OnRefreshUI?.Invoke(fit, center, showErrors);

            // The file name is the id, an underscore, the upper-cased name of the current language
            // and ".png".
            m_engine.Application.Screenshot(id + "_" + m_engine.Application.Config.Language.Name.ToUpperInvariant() + ".png", graphOnly);
        }
        /// <summary>
        /// Default used by the first scene: errors shown and the whole view captured, not only the
        /// graph.
        /// </summary>
        private void Screenshot(string id, bool fit, bool center)
        {
            Screenshot(id, fit, center, true, false);
        }
    }
}
