/*
 * Holds the running date score and maps it to two results: an end-of-date affection reward with an
 * ending grade, and a face expression for the menu avatar. The reward comes back as a dictionary
 * keyed by the two public constants.
 */
using System.Collections.Generic;

public class EndDate {

    enum EndDateResult {
        Bad,
        Normal,
        Good,
        Perfect
    }

    public const int AffectionToAddKey = 0;
    public const int EndDateResultKey = 1;

    public int dateAffection;

    public Dictionary<int, int> CalculateEndDate() {
        Dictionary<int, int> resultScore = new Dictionary<int, int>();
        // Bands: up to 50 gives 50 (Bad), 51 to 75 gives 100 (Normal), 76 to 99 gives 250 (Good),
        // 100 or more gives 500 (Perfect); each band returns early.
        if(dateAffection <= 50) {
            resultScore.Add(AffectionToAddKey, 50);
            resultScore.Add(EndDateResultKey, (int)EndDateResult.Bad);
            return resultScore;
        }

        if(dateAffection <= 75) {
            resultScore.Add(AffectionToAddKey, 100);
            resultScore.Add(EndDateResultKey, (int)EndDateResult.Normal);
            return resultScore;
        }

        if(dateAffection < 100) {
            resultScore.Add(AffectionToAddKey, 250);
            resultScore.Add(EndDateResultKey, (int)EndDateResult.Good);
            return resultScore;
        }

        resultScore.Add(AffectionToAddKey, 500);
        resultScore.Add(EndDateResultKey, (int)EndDateResult.Perfect);
        return resultScore;

    }

    public HeroineMenuAvatar.FaceExpression GetFaceExpressionFromDateAffection() {
        // Faces use 25-point bands: 1 to 25 Sad, 26 to 50 Normal, 51 to 75 Happy, 76 to 100 Blush.
        if (Constant.DateAffectionFaceExprSadMin < dateAffection && dateAffection <= Constant.DateAffectionFaceExprSadMax) {
            return HeroineMenuAvatar.FaceExpression.Sad;
        }

        if (Constant.DateAffectionFaceExprNormalMin < dateAffection && dateAffection <= Constant.DateAffectionFaceExprNormalMax) {
            return HeroineMenuAvatar.FaceExpression.Normal;
        }

        if (Constant.DateAffectionFaceExprHappyMin < dateAffection && dateAffection <= Constant.DateAffectionFaceExprHappyMax) {
            return HeroineMenuAvatar.FaceExpression.Happy;
        }

        if (Constant.DateAffectionFaceExprBlushMin < dateAffection && dateAffection <= Constant.DateAffectionFaceExprBlushMax) {
            return HeroineMenuAvatar.FaceExpression.Blush;
        }

        // Zero, negative and above-100 scores fall back to Sad.
        return HeroineMenuAvatar.FaceExpression.Sad;
    }

}
