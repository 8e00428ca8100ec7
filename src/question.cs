/// <summary>
/// One question's id, answer, four hints, word class and shuffled letter set. getCombinedStrings
/// joins the answer and the hints.
/// </summary>
public class question {
    public int id {get; set;}
    public string answer {get; set;}
    public string hint_1 {get; set;}
    public string hint_2 {get; set;}
    public string hint_3 {get; set;}
    public string hint_4 {get; set;}
    public string wordclass {get; set;}
    public char [] rngLetters{get; set;}

    public string getCombinedStrings() {
        return answer + hint_1 + hint_2 + hint_3 + hint_4;
    }

}
