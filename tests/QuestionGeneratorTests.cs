/*
 * Checks that generated puzzles hold together. The test runs 30 classic questions and a timer
 * question for each target from 1 to 100, and each must have four digits from 0 to 9. Each must
 * also have an equation that evaluates to its target and a refined answer string that reaches the
 * same target with the same digits. AssertSolves is the shared check. Evaluate rounds the NCalc
 * result to two decimals so it can be compared with expResult.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestionGeneratorTests
{
    /// <summary>
    /// Rounds to hundredths: an equation worth 7/3 gives 2.3333, times 100 is 233.33, rounded to
    /// 233, then divided back to 2.33.
    /// </summary>
    static float Evaluate(string equation) =>
        Mathf.Round((float)Convert.ToDouble(new NCalc.Expression(equation).Evaluate()) * 100f) / 100f;

    static void AssertSolves(QuestionManager manager, Question question, float target)
    {
        Assert.Equal(target, question.expResult);
        Assert.Equal(4, question.questionList.Length);
        Assert.All(question.questionList, n => Assert.InRange(n, 0, 9));
        // The ordered list must hold the same digits as the question list, only in another order.
        Assert.Equal(question.orderedQuestionList.OrderBy(n => n), question.questionList.OrderBy(n => n));
        Assert.Equal(target, Evaluate(question.equation));
        // refindTheString works from the manager's current question, so the question has to be
        // assigned before the call.
        manager.question = question;
        string refined = manager.refindTheString();
        Assert.Equal(target, Evaluate(refined));
        Assert.Equal(question.questionList.OrderBy(n => n), refined.Where(char.IsDigit).Select(c => c - '0').OrderBy(n => n));
    }

    [Fact]
    public void ClassicAndTimerQuestionsMakeTheirTargetWithFourDigits()
    {
        GameObject holder = new GameObject("QuestionManager");
        QuestionManager manager = holder.AddComponent<QuestionManager>();
        QuestionGenerator generator = holder.AddComponent<QuestionGenerator>();
        QuestionManager.instance = manager;
        for (int i = 0; i < 30; i++)
        {
            Question classic = generator.CreateQuestion();
            AssertSolves(manager, classic, classic.expResult);
        }
        for (int count = 1; count <= 100; count++)
        {
            // createTimerQuestion is an enumerator, and a single MoveNext runs it to its first
            // yield. By that point the question must already be stored in manager.nextQuestion,
            // which is read next.
            System.Collections.IEnumerator routine = generator.createTimerQuestion(count);
            routine.MoveNext();
            AssertSolves(manager, manager.nextQuestion, count);
            AssertSolves(manager, generator.createTimerQuestionForSkip(count), count);
        }
    }
}
