using System;
using System.Collections;
using System.Text;
using UnityEngine;

//makes the puzzles: four different digits joined by + - * / with at most one level of parentheses,
//whose value, evaluated with NCalc, is a whole number: the target
public class QuestionGenerator : MonoBehaviour
{
    //where the parentheses go: n is a number, o an operator
    private static readonly string[] forms = { "nononon", "(non)onon", "no(non)on", "nono(non)", "(nonon)on", "no(nonon)", "(non)o(non)" };
    private const string operators = "+-*/";

    //classic mode: any whole target from 1 to 100
    public Question CreateQuestion()
    {
        Question question;
        do
        {
            question = randomQuestion();
        } while (question == null || question.expResult < 1 || question.expResult > 100);
        return question;
    }

    //timer mode: the question for target count, left in nextQuestion before the first frame passes
    public IEnumerator createTimerQuestion(int count)
    {
        QuestionManager.instance.nextQuestion = createTimerQuestionForSkip(count);
        yield break;
    }

    //timer mode: another question for the same target
    public Question createTimerQuestionForSkip(int count)
    {
        Question question;
        do
        {
            question = randomQuestion();
        } while (question == null || question.expResult != count);
        return question;
    }

    private Question randomQuestion()
    {
        int[] numbers = new int[4];
        for (int i = 0; i < 4; i++)
        {
            do
            {
                numbers[i] = UnityEngine.Random.Range(1, 10);
            } while (Array.IndexOf(numbers, numbers[i], 0, i) != -1);
        }

        string form = forms[UnityEngine.Random.Range(0, forms.Length)];
        StringBuilder equation = new StringBuilder();
        int n = 0;
        foreach (char c in form)
        {
            if (c == 'n')
            {
                equation.Append(numbers[n++]).Append(".0");
            }
            else if (c == 'o')
            {
                equation.Append(operators[UnityEngine.Random.Range(0, operators.Length)]);
            }
            else
            {
                equation.Append(c);
            }
        }

        double result = Convert.ToDouble(new NCalc.Expression(equation.ToString()).Evaluate());
        if (double.IsNaN(result) || double.IsInfinity(result) || Math.Abs(result - Math.Round(result)) > 1e-6)
        {
            return null;
        }

        int[] shown = GetComponent<QuestionManager>().ShuffleArray((int[])numbers.Clone());
        return new Question(equation.ToString(), (float)Math.Round(result), shown, numbers);
    }
}
