/*
 * Checks that the project's UI components relay Unity UI events as their own: a click on a child
 * Unity button raises Click, a dropdown value raises SelectionChanged, and an input field's change
 * and end edit raise TextChanged and EndEdit. Ui is the alias for UnityEngine.UI, UI the project's
 * own types.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Ui = UnityEngine.UI;

namespace CaldeLia.Unity.Tests {

    public class UITests {

        public UITests() {
            Engine.Reset();
        }

        [Fact]
        public void ButtonClickFiresWhenBackgroundButtonIsClicked() {
            GameObject button = new GameObject("button", typeof(UI.Button));
            GameObject background = new GameObject("background", typeof(Ui.Button));
            // The Unity button sits on a child, so Button has to find it below its own object.
            background.transform.parent = button.transform;
            int clicks = 0;
            button.GetComponent<UI.Button>().Click += () => ++clicks;
            // A frame runs before the Unity event fires, so wrappers that hook up during that
            // frame are covered.
            Engine.Frame();

            background.GetComponent<Ui.Button>().onClick.Invoke();

            Assert.Equal(1, clicks);
        }

        [Fact]
        public void ComboBoxSelectionChangedFollowsDropdown() {
            GameObject combo = new GameObject("combo", typeof(Ui.Dropdown), typeof(UI.ComboBox));
            List<int> selections = new List<int>();
            combo.GetComponent<UI.ComboBox>().SelectionChanged += selections.Add;
            Engine.Frame();

            combo.GetComponent<Ui.Dropdown>().onValueChanged.Invoke(2);

            Assert.Equal(new[] { 2 }, selections);
        }

        [Fact]
        public void TextBoxReportsTextChangedAndEndEditOfInputField() {
            GameObject box = new GameObject("box", typeof(Ui.InputField), typeof(UI.TextBox));
            List<string> events = new List<string>();
            box.GetComponent<UI.TextBox>().TextChanged += text => events.Add("changed " + text);
            box.GetComponent<UI.TextBox>().EndEdit += text => events.Add("end " + text);
            Engine.Frame();

            Ui.InputField input = box.GetComponent<Ui.InputField>();
            input.onValueChange.Invoke("An");
            input.onEndEdit.Invoke("Ann");

            Assert.Equal(new[] { "changed An", "end Ann" }, events);
        }
    }
}
