using UnityEngine;

/// <summary>
/// Global settings: Text strings and constants
/// </summary>
public class SETTINGS {
	
	// On which study group is this application runniing (A | B | C)
	public static readonly int STUDYGROUP = 3;
	
	// State of application: Chosed feedback-fail-group
	public static readonly string STATE_FEEDBACK_FAIL_GROUP = "FailFeedbackGroup";
	
	public static readonly int PLAYERMAXHEALTH = 7;
	public static readonly int ENEMYMAXHEALTH = 7;
	
	// Second too draw a hiragana in
	public static readonly float DRAWTIME = 5;
	
	// When defeding in an duell: These words will be displayed together with the heading (hiragana) that has to be drawn
	public static readonly string FIGHTDEFEND = "Gegen ein ";
	
	// When attacking in an duell: These words will be displayed together with the heading (hiragana) that has to be drawn
	public static readonly string FIGHTATTACK = "Angriff mit ";
	
	// Possible feedbackstexts in various feedback issues
	public static readonly string[] FEEDBACKTEXT = new string[] {"Ziemlich schwache Leistung", "Das ging ganz schön daneben", "Das war gar nicht gut", "Das war nichts"};
	
	// Display text for the sections in the learning process
	public static readonly string[] LEARNINTRO = {	"Lerne die ersten drei wichtigen Zeichen", 
													"Fahre die Zeichen in der richtigen Reihenfolge nach!", 
													"Lerne drei weitere Zeichen!",
													"Beachte Reihenfolge und Richtung!"};
	
	// Text mode strings regarding how to play Mirahon
	public static readonly string[] MANUAL = new string[]	{"Zur Bedienung von Hiramon benötigen Sie nur die Maus.", 
															"Hiramon ist so konstruiert, dass wir Sie bitten einige japanische Schriftzeichen(sogenannte Hiragana) dreimal richtig nachzuzeichnen. Die Schriftzeichen wird Ihnen ein Lehrer, der sogenannte „Sensei“ beibringen.", 
															"Um die Schriftzeichen zu zeichnen halten Sie die linke Maustaste gedrückt und bewegen Sie die Maus.",
															"Das gräuliche Fadenkreuz dient als Zeichenhilfe, um die Proportionen besser abschätzen zu können.",
															"Nachdem Sie ein paar Hiragana erlernt haben dürfen Sie die Spielwelt erkunden. Um ein Hirgana zu lernen müssen Sie es dreimal richtig nachzeichnen. In der Spielwelt treffen Sie auf Angreifer, die Sie zu Hiraganaduellen auffordern.",
															"Die Duelle können Sie gewinnen, indem Sie die Hiragana korrekt aufzeichnen. Dafür steht ihnen aber nur eine gewisse Zeit zur Verfügung. In den oberen Ecken des Bildschirmes spiegelt sich der aktuelle Zustand des Duelles wieder. Wer zuerst keine Versuche (durch Stöcke repräsentiert) mehr hat, hat den Kampf verloren. Der Sensei wird Sie während der Duelle beobachten!"};

}
