    /*
     * Runs the flow of a four-seat game of bids, trump, a kitty and tricks. PlayGame loops whole
     * games, and each game loops PlayHand until a team reaches the score limit; each hand resets
     * shared state, deals, collects bids (DetermineAutoBid for computer seats), sets trump or
     * direction, exchanges the kitty, plays the tricks and scores them through CheckIfSet and
     * ScoreHand. The seats share fields across these coroutines: currentHighBid, winningBid,
     * playertricks, teamA/teamB, and the card values and suits that ChangeToLowValues and the
     * joker step rewrite in place. The menu handlers only set flags, such as isGameOver and
     * isGameMenuShowing, which the waiting coroutines read. OrganizeReviewCards lays every hand
     * and the kitty out in rows for the end-of-hand review.
     */
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
    using UnityEngine.Advertisements;
    using DorviRo.Filters2D;

    public partial class Card_Game : MonoBehaviour
    {
        /// <summary>
        /// Grades a computer seat's hand and returns a bid and suit; a bid that beats
        /// currentHighBid is also written there, so later seats must top it, and sequenceNumber 3
        /// turns on the forced bid near the end.
        /// </summary>
        private BidWinner DetermineAutoBid(List<Card> playerCards, int sequenceNumber, int playerIndex)
        {
            // The seat passes unless a rule below sets one of these.
            BidDefinitions newBid=BidDefinitions.Pass, lowBid=BidDefinitions.Pass, highBid=BidDefinitions.Pass;
            int maxHigh = 0, maxLow = 0;
            Card.SuitDefinitions maxSuitHigh = Card.SuitDefinitions.Clubs;
            Card.SuitDefinitions? maxSuitLow = null;
            Card.SuitDefinitions? bidsuitHigh = null;
            int total = 0;
            int return_total_low = 0;
            // Jokers form their own groups because their suit is LJ or BJ. High cards are values
            // 11 to 14, with the ace as 14, and low cards are 2 to 4.
            var suitGroups = playerCards.GroupBy(s => s.suit)
                .Select(grp => new { suit = grp.Key, totalCards = grp.Count(),
                    high_count = grp.Where(c => c.value >= 11 && c.value <= 14).Count(),
                    low_count = grp.Where(c => c.value >= 2 && c.value <= 4).Count(),
                    hasAce = (grp.Where(c => c.value == 14).Count() > 0 ? true : false),
                    hasK = (grp.Where(c => c.value == 13).Count() > 0 ? true : false),
                    hasQ = (grp.Where(c => c.value == 12).Count() > 0 ? true : false),
                    has2 = (grp.Where(c => c.value == 2).Count() > 0 ? true : false),
                    has3 = (grp.Where(c => c.value == 3).Count() > 0 ? true : false),
                    high_sum = grp.Where(c => c.value >= 11 && c.value <= 14).Sum(s => s.value),
                    low_sum = grp.Where(c => c.value >= 2 && c.value <= 4).Sum(s => s.value)
                });

            // Most bid rules below need one joker, or both.
            bool hasLittleJoker = (suitGroups.Where(j => j.suit == Card.SuitDefinitions.LJ).Count() > 0 ? true : false);
            // With jokers grouped as suits, holding a joker only means its group exists.
            bool hasBigJoker = (suitGroups.Where(j => j.suit == Card.SuitDefinitions.BJ).Count() > 0 ? true : false);
            // Plain suits are tried longest first, with ties broken by high_sum, so a 5-card suit
            // summing 40 is tried before a 5-card suit summing 25. The loop stops at the first
            // suit that meets any rule.
            var ordHigh = suitGroups.Where(s => s.suit!= Card.SuitDefinitions.LJ && s.suit != Card.SuitDefinitions.BJ).OrderByDescending(t => t.totalCards).ThenByDescending(l => l.high_sum);
            Debug.Log("High Bids - player " + playerIndex);
            foreach (var v in ordHigh)
            {
                Debug.Log(v.ToString());
                // The rules run strongest first as an else-if chain. A suit matching a branch's
                // counts but not its joker test skips the weaker branches: five cards with three
                // high and no joker goes straight to the next suit.
                if (v.totalCards >= 5 && v.high_count >= 3)
                {
                    if (hasLittleJoker || hasBigJoker)
                    {
                        highBid = BidDefinitions.Five_High;
                        maxHigh = 5;
                        bidsuitHigh = v.suit;
                        break;
                    }
                }
                else if (v.totalCards >= 4 && v.high_count >= 2 && hasLittleJoker && hasBigJoker)
                {
                    highBid = BidDefinitions.Five_High;
                    maxHigh = 5;
                    bidsuitHigh = v.suit;
                    break;
                }
                else if (v.totalCards >= 5 && v.high_count >= 2 )
                {
                    if (hasLittleJoker || hasBigJoker || v.hasAce)
                    {
                        highBid = BidDefinitions.Four_High;
                        maxHigh = 5;
                        bidsuitHigh = v.suit;
                        break;
                    }
                }
                else if (v.totalCards >= 4 && v.high_count >= 2)
                {
                    if (hasLittleJoker || hasBigJoker)
                    {
                        highBid = BidDefinitions.Four_High;
                        maxHigh = 4;
                        bidsuitHigh = v.suit;
                        break;
                    }
                }
                else if (v.totalCards >= 3 && v.high_count >= 1 && (hasLittleJoker && hasBigJoker))
                {
                    highBid = BidDefinitions.Four_High;
                    maxHigh = 4;
                    bidsuitHigh = v.suit;
                    break;
                }
                else if (v.totalCards >= 3 && (v.hasAce && v.hasK && v.hasQ))
                {
                    if (hasLittleJoker || hasBigJoker)
                    {
                        highBid = BidDefinitions.Four_High;
                        maxHigh = 4;
                        bidsuitHigh = v.suit;
                        break;
                    }
                }                
            }

           //if there is an ace in a outside the bid suit being 4, then set it to a 5
           if (ordHigh.Where(s => (s.suit != bidsuitHigh.GetValueOrDefault() || bidsuitHigh == null) && s.hasAce == true).Count() >= 1 && maxHigh == 4)
            {
                // Only maxHigh rises; highBid keeps Four_High, so the bump only affects the
                // high-versus-low choice below.
                if (hasBigJoker || hasLittleJoker) 
                    maxHigh= 5;
            }

            // Same ordering, with ties broken by low_sum. The low rules also want the ace, which a
            // Low bid later turns into the lowest plain card.
            var ordLow = suitGroups.Where(s => s.suit!= Card.SuitDefinitions.LJ && s.suit != Card.SuitDefinitions.BJ).OrderByDescending(t => t.totalCards).ThenByDescending(l => l.low_sum);
            foreach (var v in ordLow)
            {
                
                    // The same else-if fall-through applies here: a suit that matches a branch's
                    // counts but fails its inner joker test tries no weaker branch.
                    if (v.totalCards >= 5 && v.low_count >= 3 && v.hasAce)
                    {
                        if (hasLittleJoker || hasBigJoker)
                        {
                            lowBid = BidDefinitions.Five_Low;
                            maxLow = 5;
                            maxSuitLow = v.suit;
                            break;
                        }
                    }
                    else if (v.totalCards >= 4 && v.low_count >= 2 && v.hasAce && hasLittleJoker && hasBigJoker)
                    {
                            lowBid = BidDefinitions.Five_Low;
                            maxLow = 5;
                            maxSuitLow = v.suit;
                            break;
                    }
                    else if (v.totalCards >= 5 && v.low_count >= 2 )
                    {
                            lowBid = BidDefinitions.Four_Low;
                            maxLow = 4;
                            maxSuitLow = v.suit;
                            break;
                    }
                    else if (v.totalCards >= 4 && v.low_count >= 2 )
                    {
                            if (v.hasAce || hasLittleJoker || hasBigJoker)
                            {
                                lowBid = BidDefinitions.Four_Low;
                                maxLow = 4;
                                maxSuitLow = v.suit;
                                break;
                            }
                    }
                    else if (v.totalCards >= 4 && v.low_count >= 1 && (v.hasAce) && (hasLittleJoker && hasBigJoker))
                    {
                            lowBid = BidDefinitions.Four_Low;
                            maxLow = 4;
                            maxSuitLow = v.suit;
                            break;
                    }
                    else if (v.totalCards >= 3 && (v.hasAce && v.has2 && v.has3))
                    {
                        if (hasLittleJoker || hasBigJoker)
                        {
                            lowBid = BidDefinitions.Four_Low;
                            maxLow = 4;
                            maxSuitLow = v.suit;
                            break;
                        }
                    }
            }
            //if there is an ace in a outside the bid suit being 4, then set it to a 5
            if (ordLow.Where(s => (s.suit != maxSuitLow.GetValueOrDefault() || maxSuitLow == null) && s.hasAce == true).Count() >= 1 && maxLow == 4)
            {
                // Same bump for the low side, needing a joker and an ace outside maxSuitLow.
                if (hasBigJoker || hasLittleJoker) 
                    maxLow = 5;
            }           

            if (maxHigh > 0 || maxLow > 0)
            {
                // When IsLowWeight is false, newBid stays Pass here. A tie goes to Low: maxHigh 4
                // and maxLow 4 choose lowBid.
                if (BidOptions.IsLowWeight)
                {
                    if (maxLow >= maxHigh)
                    {
                        newBid = lowBid;
                        // The fallback to the first suit of ordLow covers a null maxSuitLow.
                        maxSuitHigh = maxSuitLow != null ? maxSuitLow.Value : ordLow.ElementAt(0).suit;
                    }
                    else
                    {
                        newBid = highBid;
                        maxSuitHigh = bidsuitHigh != null ? bidsuitHigh.Value : ordHigh.ElementAt(0).suit;
                    }
                }
            
            }
            else
            {
                newBid = BidDefinitions.Pass;
            }

            // Sequence 3 with nobody bidding yet forces a bid in the longest plain suit, rather
            // than every seat passing.
            if (sequenceNumber == 3)
            {
                if (newBid == BidDefinitions.Pass && currentHighBid == BidDefinitions.Pass)
                {
                    maxSuitHigh = ordHigh.ElementAt(0).suit;
                    if (!BidOptions.IsLowBid4)
                    {
                        // Direction follows whichever count is larger in that suit; a tie of high
                        // and low cards picks High. IsLowBid4 raises the forced bid from three to
                        // four.
                        if (ordHigh.ElementAt(0).high_count >= ordHigh.ElementAt(0).low_count)
                            newBid = BidDefinitions.Three_High;
                        else
                            newBid = BidDefinitions.Three_Low;
                    }
                    else
                    {
                        if (ordHigh.ElementAt(0).high_count >= ordHigh.ElementAt(0).low_count)
                            newBid = BidDefinitions.Four_High;
                        else
                            newBid = BidDefinitions.Four_Low;
                    }
                }
            }  
                
           
            Debug.Log("DetermineAutoBid for player " + playerIndex + " " + newBid.ToString());
            // Bids compare by enum order, so an equal or lower bid becomes Pass. The returned suit
            // then is whatever maxSuitHigh held, Clubs if nothing set it.
            if (newBid <= currentHighBid)
                newBid =  BidDefinitions.Pass;
            else
                currentHighBid = newBid;
            return new BidWinner(){bid = newBid, suit= maxSuitHigh};
        }


        /// <summary>
        /// Maps every value above 13 to 13 minus the value, so the ace 14 becomes -1 and the jokers
        /// 15 and 16 become -2 and -3, below the 2. It mutates the cards in place, refreshes each
        /// CardModel to match, and returns the same list.
        /// </summary>
        List<Card> ChangeToLowValues(List<Card> cardList)
        {
            foreach(var card in cardList.Where(s=>s.value > 13))
            {
                card.value = 13 - card.value;
                card.gamePiece.GetComponent<CardModel>().Initialize(card.value, card.suit);
            }
            return cardList;

        }

        /// <summary>
        /// Counts the tricks the defenders need to set the bid, 8 minus its number. For example,
        /// Five_High by seat 1 is set once seats 0 and 2 hold 3 tricks.
        /// </summary>
        bool CheckIfSet()
        {
            bool result = false;
            int currentBidValue = 0;
            switch(winningBid.bid)
            {
                case BidDefinitions.Seven_No:
                case BidDefinitions.Seven_Low:
                case BidDefinitions.Seven_High:
                    currentBidValue = 1;
                    break;
                case BidDefinitions.Six_No:
                case BidDefinitions.Six_Low:
                case BidDefinitions.Six_High:
                    currentBidValue = 2;
                    break;
                case BidDefinitions.Five_No:
                case BidDefinitions.Five_Low:
                case BidDefinitions.Five_High:
                    currentBidValue = 3;
                    break;
                case BidDefinitions.Four_No:
                case BidDefinitions.Four_Low:
                case BidDefinitions.Four_High:
                    currentBidValue = 4;
                    break;
                case BidDefinitions.Three_No:
                case BidDefinitions.Three_Low:
                case BidDefinitions.Three_High://handles both high and low bids
                    currentBidValue = 5;
                    break;
            }

            // Seats 0 and 2 are one team and 1 and 3 the other, so the defenders are the opposite
            // pair.
            if ((winningBid.indexPlayer == 0 || winningBid.indexPlayer == 2) && (playertricks[1] + playertricks[3] >= currentBidValue)
            )
            {
                result = true;
            } 
            else if  ((winningBid.indexPlayer == 1 || winningBid.indexPlayer == 3) && (playertricks[0] + playertricks[2] >= currentBidValue))
            {
                result = true;
            }
              
            return result;
        }

        /// <summary>
        /// Ends the game at Play2Score. Conventional scoring also ends it when a team falls to
        /// minus that: with 21, a team at -21 ends the game.
        /// </summary>
        bool CheckIfGameOver()
        {
            bool result = false;
            try 
            { 
                if (!BidOptions.IsConvScoring)
                {
                    if (teamA >= BidOptions.Play2Score || teamB >= BidOptions.Play2Score)
                    {
                        result = true;
                    }
                }
                else
                {
                    if (teamA >= BidOptions.Play2Score || teamB >= BidOptions.Play2Score || 
                        teamA <= -1*BidOptions.Play2Score || teamB <= -1*BidOptions.Play2Score)
                    {
                        result = true;
                    }
                }
            }
            catch(Exception e)
            {
                // A failure while checking counts as not over, so the hand loop goes on.
                result = false;
            }

            return result;
        }
        
        /// <summary>
        /// Hands are played until CheckIfGameOver; then the cut scene and the game-over menu, whose
        /// Continue starts a new game and Exit goes to BidScreen. The dealer bids last and moves one
        /// seat each hand.
        /// </summary>
        IEnumerator PlayGame()
        {
            // Declared outside the game loop, so the dealer keeps rotating from one game to the
            // next.
            int dealer = 0;
            do
            {
                teamA = 0;
                teamB = 0;
                // teamA is seats 0 and 2 (West and East), shown as Them; teamB is North and You,
                // shown as Us.
                TeamAScore.text = "Them: " + teamA;
                TeamBScore.text = "Us: " + teamB;
                while (!CheckIfGameOver())
                {
                    yield return StartCoroutine(PlayHand(dealer));
                    // The deal passes 0, 1, 2, 3, then back to 0.
                    dealer = (dealer + 1) % 4;
                }
                numberOfGames++;

                //let's show the cutscenes
                IsCutSceneComplete = false;
                // Loaded additively, so the table scene stays loaded under the animation.
                SceneManager.LoadScene("GameOverAnim", LoadSceneMode.Additive);
                yield return ShowCutScene();
                yield return null;

                GameOverMenu.SetActive(true);
                isWaitingMsgGame = true;
                isGameMenuShowing = true;
                GameOverMenu.GetComponentInChildren<DialogCall>().Open();
                // GameMenuContinue or GameMenuExit sets isGameOver before this wait ends, and that
                // choice decides whether the loop runs again.
                yield return StartCoroutine(WaitForEndGameMessage());
            } while (!isGameOver);

            SceneManager.LoadScene("BidScreen");
        }

        /// <summary>
        /// One hand: the deal, the bids, trump, the kitty, the tricks, the score and the summary.
        /// </summary>
        IEnumerator PlayHand(int dealer)
        {
            // Undo what the last hand changed.
            for (int seat = 0; seat < 4; seat++)
            {
                // Bids and trick counts are per hand; team scores carry on across hands.
                playerbids[seat] = BidDefinitions.Pass;
                playertricks[seat] = 0;
            }
            currentHighBid = BidDefinitions.Pass;
            IsPlayer4BidComplete = IsPlayer4SuitComplete = IsPlayer4NoDirection = IsPlayer4DiscardEnabled = IsPlayer4HandEnabled = false;
            IsThrownIn = false;
            DiscardedCardCount = 0;
            // One slot per kitty card, six in all.
            IsKittyPlaceFull = new bool[6];
            playerNoHearts.Clear();
            playerNoClubs.Clear();
            playerNoDiamonds.Clear();
            playerNoSpades.Clear();
            shoePlay.Clear();
            shoeSequence.Clear();
            totalTricks = 0;
            trumpSuit = null;
            isLow = isNo = false;
            WinningBidText.text = Player1BidsText.text = Player2BidsText.text = Player3BidsText.text = Player4BidsText.text = string.Empty;
            foreach (Card c in deck.Cards)
            {
                // Cards discarded or played last hand are shown again, upright and without their
                // color filters.
                c.gamePiece.SetActive(true);
                c.gamePiece.transform.rotation = Quaternion.identity;
                foreach (ColorMatrixFilter filter in c.gamePiece.GetComponentsInChildren<ColorMatrixFilter>())
                    Destroy(filter);
                // ChangeToLowValues turned aces and jokers into 13 - value; the same sum turns them
                // back, and the jokers leave the trump suit.
                if (c.value < 2)
                    c.value = 13 - c.value;
                // Values 15 and 16 restore the little and big joker suits after trump rewrote
                // them.
                if (c.value > 14)
                    c.suit = c.value == 15 ? Card.SuitDefinitions.LJ : Card.SuitDefinitions.BJ;
            }

            if (BidOptions.IsSoundOn)
                LeanAudio.play(audioShuffle, Vector3.zero, 6.0f);
            // DealCards runs before InitialPosition, which then records where each card was dealt.
            DealCards();
            // Every card keeps the row it was dealt to, so only your hand answers the pointer.
            foreach (Card c in deck.Cards)
                c.gamePiece.GetComponent<CardModel>().InitialPosition();
            bidWindow.EnableOptions();
            bidPanelDirection.SetActive(false);

            // GetBids fills winningBid, which the rest of the hand reads.
            yield return StartCoroutine(GetBids(dealer));

            string[] seatNames = { "West", "North", "East", "You" };
            WinningBidText.text = seatNames[winningBid.indexPlayer] + " won the bid: " + winningBid.bid.ToString().Replace('_', '/');
            isBlinkingBidWinner = true;
            // StopBlinkingBidWinner clears isBlinkingBidWinner, which ends this 0.3-second blink
            // loop.
            StartCoroutine(StopBlinkingBidWinner());
            while (isBlinkingBidWinner)
            {
                BlinkBidWinner();
                yield return new WaitForSeconds(0.3f);
            }

            // Each number has High, Low and No in that order (BidDefinitions).
            isLow = ((int)winningBid.bid - 1) % 3 == 1;
            isNo = ((int)winningBid.bid - 1) % 3 == 2;
            // As a worked number, a bid value of 5 gives (5-1)%3 = 1, a Low bid. Only the human
            // winner of a No bid picks a direction here, and trumpSuit stays null for that case.
            if (winningBid.indexPlayer == 3 && isNo)
            {
                bidWindow.ActiveNo();
                bidPanel.SetActive(true);
                bidPanelDirection.SetActive(true);
                yield return StartCoroutine(WaitForNoDirection());
            }
            else if (winningBid.indexPlayer == 3)
            {
                // A human winner of a suited bid picks trump; the choice arrives in
                // playerbidsuits[3].
                SuitWindow.EnableOptions();
                yield return StartCoroutine(GetBidSuit());
                trumpSuit = playerbidsuits[3];
            }
            else
            {
                trumpSuit = winningBid.suit;
            }
            // The text shows the direction for No bids and the trump suit otherwise.
            WinningBidText.text += isNo ? (isLow ? ", Low" : ", High") : ", trump " + trumpSuit;

            // The hands and the kitty hold the deck's own cards.
            if (isLow)
                ChangeToLowValues(deck.Cards);
            // The jokers are the top trumps (15 and 16, or the lowest on a Low bid).
            foreach (Card c in deck.Cards.Where(c => trumpSuit.HasValue && c.suit >= Card.SuitDefinitions.LJ))
            {
                // This applies only when trumpSuit is set. The jokers keep their values, 15 and
                // 16, or -2 and -3 after ChangeToLowValues, so they outrank trump's own cards
                // either way.
                c.suit = trumpSuit.Value;
                c.gamePiece.GetComponent<CardModel>().Initialize(c.value, c.suit);
            }

            // The bid winner takes the kitty and gives six cards back.
            List<Card> winnerCards = new[] { player1Cards, player2Cards, player3Cards, player4Cards }[winningBid.indexPlayer];
            // Copies the hand before the kitty joins it, so the review can show the hand as dealt.
            bidWinnerCardsOrig.AddRange(winnerCards);
            // winnerCards is the seat's own list, so that hand grows by the six kitty cards.
            winnerCards.AddRange(kitty);
            if (winningBid.indexPlayer == 3)
            {
                // The human discards by hand, and the hand is disabled once WaitForKittyDiscard
                // returns.
                AdjustCards(true);
                foreach (Card c in player4Cards)
                    c.gamePiece.GetComponent<CardModel>().InitialPosition();
                KittyText.gameObject.SetActive(true);
                IsPlayer4DiscardEnabled = true;
                yield return StartCoroutine(WaitForKittyDiscard());
                IsPlayer4HandEnabled = false;
            }
            else
            {
                // Its weakest cards that are not trump: the lowest on a High bid, the highest on a Low one.
                foreach (Card c in winnerCards.OrderBy(c => c.suit == trumpSuit).ThenBy(c => isLow ? -c.value : c.value).Take(6))
                {
                    // false sorts before true, so non-trump cards come first, by ascending value
                    // on High and descending on Low. If fewer than six are non-trump, trump cards
                    // fill the rest. Sent cards move off screen.
                    c.gamePiece.GetComponent<CardModel>().isCardSent = true;
                    c.gamePiece.transform.position = new Vector3(-40, 0, 0);
                }
                AdjustCards(false);
            }

            // The tricks start from the sequence entry for the bid winner.
            yield return StartCoroutine(PlayShoe(sequence[winningBid.indexPlayer]));
            // The index of the last recorded play, the upper bound for stepping through the
            // replay.
            replayRightMax = shoePlay.Count - 1;
            ScoreHand();

            if (BidOptions.IsShowReview)
                yield return StartCoroutine(ShowReview());
        }

        /// <summary>
        /// A made bid scores its number (3 to 7) for the bidders; a set one takes it from them
        /// (conventional) or gives it to the other team (progressive).
        /// </summary>
        void ScoreHand()
        {
            // Three bids are worth 3 and Seven bids 7; for example, a bid value of 5 gives
            // (5-1)/3+3 = 4.
            int points = ((int)winningBid.bid - 1) / 3 + 3;
            bool teamABid = winningBid.indexPlayer == 0 || winningBid.indexPlayer == 2;
            bool isSet = CheckIfSet();
            // For a set Five bid by seat 1, conventional scoring gives teamB -5, while progressive
            // gives teamA +5.
            if (isSet && BidOptions.IsConvScoring)
                points = -points;
            else if (isSet)
                teamABid = !teamABid;
            if (teamABid)
                teamA += points;
            else
                teamB += points;
            TeamAScore.text = "Them: " + teamA;
            TeamBScore.text = "Us: " + teamB;
        }

        /// <summary>
        /// Continue leaves isGameOver false, so PlayGame starts another game after the menu.
        /// </summary>
        public void GameMenuContinue()
        {
            try
            {
                // If no Dialog is found, the exception path just hides the menu object.
                GameOverMenu.GetComponentInChildren<Dialog>().Close();    
            }
            catch (Exception e)
            {
               // custom dialog isn't attached
                GameOverMenu.SetActive(false); 
            }
            

            // Clearing these lets the end-game wait finish and lets GameMenu open again.
            isGameOver = false;
            isWaitingMsgGame = false;
            isGameMenuShowing = false;
        }

        public void GameMenuExit()
        {
            try
            {
                GameOverMenu.GetComponentInChildren<Dialog>().Close();    
            }
            catch (Exception e)
            {
               // custom dialog isn't attached
                GameOverMenu.SetActive(false); 
            }
            
            // Exit sets isGameOver, so PlayGame's loop ends and it loads BidScreen.
            isGameOver = true;
            isWaitingMsgGame = false;
            isGameMenuShowing = false;
        }

        public void PauseMenuContinue()
        {
            PauseMenu.GetComponentInChildren<Dialog>().Close();
            // Time.timeScale is global, so it is reset to 1 here.
            Time.timeScale=1;
            isGameMenuShowing = false;
        }
        public void PauseMenuExit()
        {
            PauseMenu.GetComponentInChildren<Dialog>().Close();
           
            // The scene change is started before timeScale is reset, so the next scene also runs
            // at normal speed.
            SceneManager.LoadScene("BidScreen");
            Time.timeScale=1;
            isGameMenuShowing = false;
        }
        public void ShowAd()
        {
            // Shows an ad through Unity Ads only when one is ready; otherwise nothing happens.
            if (Advertisement.IsReady()) {
                Advertisement.Show();
            }
        }

        public void PlayVoice()
        {
            // Plays the notification clip at the world origin.
            LeanAudio.play(this.audioNotification, Vector3.zero, 6.0f, 1f);
        }
        public void GameMenu()
        {
            // The flag is shared with the game-over menu, so the pause menu cannot open over it or
            // open twice.
            if(!isGameMenuShowing)
            {
                isGameMenuShowing = true;
                PauseMenu.SetActive(true);
                PauseMenu.GetComponentInChildren<DialogCall>().Open();
            }
        }

        IEnumerator ShowCutScene()
        {
            // The main camera's listener is off while the additive cut scene plays, and back on
            // after it unloads.
            Camera.main.GetComponent<AudioListener>().enabled = false;
            while(!IsCutSceneComplete)
            {
                // Completion is checked only every 5 seconds, or 13 when wonNo_Boston is set, so
                // the scene may end up to that long after the flag is set.
                if (!wonNo_Boston)
                    yield return new WaitForSeconds(5);
                else
                    yield return new WaitForSeconds(13);
            }
            
            // Removes only the additive animation scene, leaving the game scene loaded.
            SceneManager.UnloadScene("GameOverAnim");
            Camera.main.GetComponent<AudioListener>().enabled = true;
           
            yield return null;
            
        }

        void OrganizeReviewCards()
        {
            // The bottom-left and bottom-right viewport corners at depth 20 give the usable row
            // width; the left edge is indented 1.15 units.
            Vector3 viewPointWorldP =  Camera.main.ViewportToWorldPoint(new Vector3(0,0,20));
            viewPointWorldP.x = viewPointWorldP.x + 1.15f;
            Vector3 viewPointWorld1 = Camera.main.ViewportToWorldPoint(new Vector3(1,0,20));

            diffV = viewPointWorld1 - viewPointWorldP;
            
            // A bid winner's row shows the hand from before the kitty; every row is sorted by
            // suit, then value.
            var player4CardsList= player4Cards;
            if (winningBid.indexPlayer == 3)
                player4CardsList= bidWinnerCardsOrig.OrderBy(p=>p.suit).ThenBy(v=>v.value).ToList<Card>();
            else
                player4CardsList = player4Cards.OrderBy(p=>p.suit).ThenBy(v=>v.value).ToList<Card>() ; 
            int tmpPos = 0;
            int addToY = 3;
            int addTo = player4CardsList.Count;
            // Spacing comes from your card count and is used for every row, clamped to 0.25 to 2.
            // For example, a 12-unit width with 12 cards gives 1, and with 4 cards it gives 3,
            // clamped to 2.
            float diffPos = diffV.x / addTo;

            if (diffPos > 2.0f)
                diffPos = 2.0f;
            else if (diffPos < .25)
                diffPos = .25f;

            foreach (var playerC in player4CardsList)
            {

                // Each later card sits 0.03 nearer in depth, so it overlaps the one before. Rows
                // rise by y offset 3 to 7 and their depth steps from 40 to 120.
                playerC.gamePiece.transform.position = new Vector3(viewPointWorldP.x + (tmpPos * diffPos), viewPointWorldP.y+addToY, 40-(tmpPos*.030f));
                playerC.gamePiece.transform.rotation = new Quaternion(0,180,0,1);
                tmpPos++;
            }

            var player3CardsList= player3Cards;
            if (winningBid.indexPlayer == 2)
                player3CardsList= bidWinnerCardsOrig.OrderBy(p=>p.suit).ThenBy(v=>v.value).ToList<Card>();
            else
                player3CardsList = player3Cards.OrderBy(p=>p.suit).ThenBy(v=>v.value).ToList<Card>() ; 
            tmpPos = 0;
            addToY = 4;
            foreach (var playerC in player3CardsList)
            {

                playerC.gamePiece.transform.position = new Vector3(viewPointWorldP.x + (tmpPos * diffPos), viewPointWorldP.y+addToY, 60-(tmpPos*.030f));
                playerC.gamePiece.transform.rotation = new Quaternion(0,180,0,1);
                playerC.gamePiece.SetActive(true);
                tmpPos++;
            }

            var player2CardsList= player2Cards;
            if (winningBid.indexPlayer == 1)
                player2CardsList= bidWinnerCardsOrig.OrderBy(p=>p.suit).ThenBy(v=>v.value).ToList<Card>();
            else
                player2CardsList = player2Cards.OrderBy(p=>p.suit).ThenBy(v=>v.value).ToList<Card>() ; 
            tmpPos = 0;
            addToY = 5;
            foreach (var playerC in player2CardsList)
            {

                playerC.gamePiece.transform.position = new Vector3(viewPointWorldP.x + (tmpPos * diffPos), viewPointWorldP.y+addToY, 80-(tmpPos*.030f));
                playerC.gamePiece.transform.rotation = new Quaternion(0,180,0,1);
                playerC.gamePiece.SetActive(true);
                tmpPos++;
            }

            var player1CardsList= player1Cards;
            if (winningBid.indexPlayer == 0)
                player1CardsList= bidWinnerCardsOrig.OrderBy(p=>p.suit).ThenBy(v=>v.value).ToList<Card>();
            else
                player1CardsList = player1Cards.OrderBy(p=>p.suit).ThenBy(v=>v.value).ToList<Card>() ; 
            tmpPos = 0;
            addToY = 6;
            foreach (var playerC in player1CardsList)
            {

                playerC.gamePiece.transform.position = new Vector3(viewPointWorldP.x + (tmpPos * diffPos), viewPointWorldP.y+addToY, 100-(tmpPos*.030f));
                playerC.gamePiece.transform.rotation = new Quaternion(0,180,0,1);
                playerC.gamePiece.SetActive(true);
                tmpPos++;
            }

            

            // The kitty gets the top row, sorted the same way.
            var kittyShow = kitty.OrderBy(p=>p.suit).ThenBy(v=>v.value).ToList<Card>();
            tmpPos = 0;
            addToY = 7;
            foreach (var playerC in kittyShow)
            {

                playerC.gamePiece.transform.position = new Vector3(viewPointWorldP.x + (tmpPos * diffPos), viewPointWorldP.y+addToY, 120-(tmpPos*.030f));
                playerC.gamePiece.transform.rotation = new Quaternion(0,180,0,1);
                playerC.gamePiece.SetActive(true);
                tmpPos++;
            }

        }
    }
