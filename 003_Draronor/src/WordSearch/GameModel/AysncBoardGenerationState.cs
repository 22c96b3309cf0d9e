/*
 * States of asynchronous board generation: idle, generating, waiting to finish.
 */
using GameCore.Wordlist;
using GameCore.Boards;
using Draronor;
using GameCore.LetterPackGenerators;

namespace WordSearch.GameModel
{
    enum AysncBoardGenerationState
    {
        Idle, Generating,WaitingToFinish
    }
}
