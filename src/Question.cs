using System;

//one puzzle: the equation of its four numbers and the target it makes
[Serializable]
public class Question
{
    public string equation;
    public float expResult;
    public int[] questionList;          // the four numbers, shuffled (SetNumbers shuffles them again for the buttons)
    public int[] orderedQuestionList;   // the four numbers in the order of the equation

    public Question(string equation, float expResult, int[] questionList, int[] orderedQuestionList)
    {
        this.equation = equation;
        this.expResult = expResult;
        this.questionList = questionList;
        this.orderedQuestionList = orderedQuestionList;
    }
}
